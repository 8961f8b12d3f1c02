using System.Collections.Generic;
using UnityEngine;

namespace Sh.UnityUI.GuiSystem
{
    /// <summary>
    /// Holder objects under the GUI root, one per open dialog, so each dialog keeps its own place
    /// in the drawing order. A released holder is deactivated and reused by the next Get.
    /// </summary>
    public class GuiHoldersPool
    {
        private readonly Transform _root;
        private readonly Stack<Transform> _free = new Stack<Transform>();

        public GuiHoldersPool(Transform root)
        {
            _root = root;
        }

        public Transform Get()
        {
            Transform holder = _free.Count > 0 ? _free.Pop() : null;
            if (holder == null)
            {
                holder = new GameObject("DialogHolder", typeof(RectTransform)).transform;
                holder.SetParent(_root, false);
            }

            holder.gameObject.SetActive(true);
            holder.SetAsLastSibling();
            return holder;
        }

        public void Release(Transform holder)
        {
            if (holder == null || _free.Contains(holder))
            {
                return;
            }

            holder.gameObject.SetActive(false);
            _free.Push(holder);
        }
    }
}
