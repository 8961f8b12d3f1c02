/*
 * Builds a vertical list inside _content. Init destroys the old children, places one prefab copy
 * per entry at a running offset taken from each item's GetSize, and sizes the content to the total
 * height. The data and offsets are stored side by side, so ScrollToItem can find the first
 * matching entry and move the content to that entry's offset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Components.Scrolls
{
    /// <summary>
    /// A vertical list built from one prefab: one item per data entry, stacked from the top by the
    /// height each item asks for. Init rebuilds the list; ScrollToItem brings an entry to the top.
    /// </summary>
    public class ScrollHelper : MonoBehaviour
    {
        public interface IItem<in TData>
        {
            float GetSize(TData data);
        }

        [SerializeField]
        private RectTransform _content;

        private readonly List<object> _data = new List<object>();
        private readonly List<float> _offsets = new List<float>();

        public void Init<TData, TItem>(IList<TData> items, TItem prefab, Action<TItem, TData> initItem)
            where TItem : MonoBehaviour, IItem<TData>
        {
            foreach (Transform child in _content)
            {
                Destroy(child.gameObject);
            }
            _data.Clear();
            _offsets.Clear();

            float offset = 0f;
            foreach (TData data in items)
            {
                TItem item = Instantiate(prefab, _content, false);
                var rect = item.GetComponent<RectTransform>();
                if (rect != null)
                {
                    // Items stack downward from the top, so the offset is negated. With heights
                    // 100 and 80, the second item sits at y -100 and the content ends up 180 tall.
                    rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -offset);
                }
                initItem(item, data);

                _data.Add(data);
                _offsets.Add(offset);
                offset += item.GetSize(data);
            }

            _content.sizeDelta = new Vector2(_content.sizeDelta.x, offset);
        }

        public void ScrollToItem<TData>(Func<TData, bool> predicate, bool smooth)
        {
            for (int i = 0; i < _data.Count; i++)
            {
                // Entries of another type are skipped, and with no match the content does not
                // move.
                if (_data[i] is TData data && predicate(data))
                {
                    _content.anchoredPosition = new Vector2(_content.anchoredPosition.x, _offsets[i]);
                    return;
                }
            }
        }
    }
}
