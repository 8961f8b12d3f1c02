/*
 * A carousel of chat messages that pools item views by each message's view type and reuses them.
 * It also resizes its viewport when an on-screen keyboard appears. StoreElement files a released
 * item under its message's view type. RestoreElement takes the most recently stored item of the
 * matching type, clears it and re-initialises it, or else instantiates the prefab. Start records
 * the viewport offsets that OnKeyboardShown restores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Chat;
using UnityEngine;

namespace Sh.UnityUI
{
    public class ChatCarousel : BaseCarousel<IChatMessage, ChatCarouselItem>
    {
        private Vector2 _defaultOffsetMax;
        private Vector2 _defaultOffsetMin;

        /// <summary>
        /// Free item views, keyed by view type, waiting to be reused.
        /// </summary>
        private readonly Dictionary<Type, List<ChatCarouselItem>> _viewTypeToUnusedMessages =
            new Dictionary<Type, List<ChatCarouselItem>>();

        [SerializeField] private RectTransform _viewPort;

        protected void Start()
        {
            _defaultOffsetMax = _viewPort.offsetMax;
            _defaultOffsetMin = _viewPort.offsetMin;
        }

        /// <summary>
        /// Assumes every element is a ChatCarouselItem; the list for a view type is created on
        /// first use.
        /// </summary>
        protected override void StoreElement(CarouselItem<IChatMessage> element)
        {
            var chatCarouselItem = ((ChatCarouselItem)element);
            if (!_viewTypeToUnusedMessages.ContainsKey(chatCarouselItem.Data.GetViewType()))
            {
                _viewTypeToUnusedMessages[chatCarouselItem.Data.GetViewType()] = new List<ChatCarouselItem>();
            }

            _viewTypeToUnusedMessages[chatCarouselItem.Data.GetViewType()].Add(chatCarouselItem);
        }

        protected override CarouselItem<IChatMessage> RestoreElement(IChatMessage data)
        {
            var keyValuePair =
                _viewTypeToUnusedMessages.FirstOrDefault(element => element.Key == data.GetViewType());

            if (keyValuePair.Value != null && keyValuePair.Value.Count > 0)
            {
                // Takes the most recently stored item of this type.
                var item = keyValuePair.Value[keyValuePair.Value.Count - 1];

                keyValuePair.Value.Remove(item);

                // Clears the old message's state before the new data is applied.
                item.Clear();
                item.Init(data);
                return item;
            }

            var newItem = Instantiate(ItemPrefab);
            newItem.Init(data);
            return newItem;
        }

        /// <summary>
        /// Keeps whichever corner has a larger x or y. For an unrotated rect the corners come
        /// bottom-left, top-left, top-right, bottom-right: top-left wins on y, top-right wins on x,
        /// and bottom-right loses, so top-right is returned.
        /// </summary>
        private Vector2 GetTopRightViewPortCorner()
        {
            var corners = new Vector3[4];
            _viewPort.GetWorldCorners(corners);

            var maxCornerPoint = corners[0];

            foreach (var corner in corners)
            {
                if (corner.x > maxCornerPoint.x || corner.y > maxCornerPoint.y)
                {
                    maxCornerPoint = corner;
                }
            }

            return maxCornerPoint;
        }

        public void OnKeyboardShown(bool show, float keyboardHeight)
        {
            // How far the viewport's top edge sits above the screen, in local units; a top at 1100
            // px on a 1000 px screen at scale 2 gives 50.
            var viewPortHeightDiff = (GetTopRightViewPortCorner().y - Screen.height) / _viewPort.lossyScale.y;

            // The top is pulled down by that overshoot only while the keyboard is shown; otherwise
            // the default is restored.
            if (show && viewPortHeightDiff > 0)
            {
                var viewPortOffsetMax = _viewPort.offsetMax;
                viewPortOffsetMax.y -= viewPortHeightDiff;
                _viewPort.offsetMax = viewPortOffsetMax;
            }
            else
            {
                _viewPort.offsetMax = _defaultOffsetMax;
            }

            // The bottom is raised by the keyboard height in local units, so 400 px at scale 2
            // adds 200; a zero height restores the default.
            _viewPort.offsetMin = new Vector2(
                _defaultOffsetMin.x,
                keyboardHeight <= 0
                    ? _defaultOffsetMin.y
                    : _defaultOffsetMin.y + keyboardHeight / _viewPort.lossyScale.y);
        }
    }
}
