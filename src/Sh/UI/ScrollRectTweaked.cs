using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI
{
    /// <summary>
    /// Scroll view over a row of items added one by one: it scrolls an item to the view's centre
    /// and tells which item is nearest that centre when the content moves.
    /// </summary>
    public class ScrollRectTweaked : ScrollRect
    {
        private readonly List<Transform> _items = new List<Transform>();
        private Transform _focusedItem;

        public event Action<GameObject> OnFocusedItemChanged;

        protected override void Awake()
        {
            base.Awake();
            onValueChanged.AddListener(position => OnValueChanged());
        }

        public void AddItem(GameObject item)
        {
            item.transform.SetParent(content != null ? content : transform, false);
            _items.Add(item.transform);
        }

        /// <summary>
        /// Moves the content so the item's centre is at the view's centre; the item becomes the
        /// focused one without raising OnFocusedItemChanged.
        /// </summary>
        public void SetScrollToItem(RectTransform item)
        {
            _focusedItem = item;
            if (content == null)
            {
                return;
            }

            Vector2 position = content.anchoredPosition;
            Vector2 offset = GetOffsetFromCenter(item);
            if (horizontal)
            {
                position.x -= offset.x;
            }
            if (vertical)
            {
                position.y -= offset.y;
            }
            content.anchoredPosition = position;
        }

        /// <summary>
        /// Finds the item nearest the view's centre and raises OnFocusedItemChanged when it is
        /// another item than before.
        /// </summary>
        public void OnValueChanged()
        {
            Transform nearest = null;
            float nearestDistance = float.MaxValue;
            foreach (Transform item in _items)
            {
                float distance = GetOffsetFromCenter(item).magnitude;
                if (distance < nearestDistance)
                {
                    nearest = item;
                    nearestDistance = distance;
                }
            }

            if (nearest == null || nearest == _focusedItem)
            {
                return;
            }

            _focusedItem = nearest;
            OnFocusedItemChanged?.Invoke(nearest.gameObject);
        }

        private Vector2 GetOffsetFromCenter(Transform item)
        {
            Vector2 itemCenter = (Vector2)item.localPosition + (content != null ? content.anchoredPosition : Vector2.zero);
            Vector2 offset = itemCenter - (viewRect != null ? viewRect.rect.center : Vector2.zero);
            if (!horizontal)
            {
                offset.x = 0f;
            }
            if (!vertical)
            {
                offset.y = 0f;
            }
            return offset;
        }
    }
}
