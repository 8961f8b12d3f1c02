using System.Collections.Generic;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// Finds the drag items that a dragged item is over.
    /// </summary>
    public static class DragItemCore
    {
        /// <summary>
        /// Active drag items whose rectangle holds the centre of the item's dragged object (the
        /// item itself when nothing is dragged); neither the item nor its dragged object is
        /// counted.
        /// </summary>
        public static List<DragItemBase> GetTargetItems(DragItemBase item)
        {
            DragItemBase dragged = item.DraggedItem ?? item;
            Vector3 point = dragged.transform.position;
            var result = new List<DragItemBase>();
            foreach (DragItemBase candidate in Object.FindObjectsOfType<DragItemBase>())
            {
                if (candidate == item || candidate == dragged || !candidate.isActiveAndEnabled)
                {
                    continue;
                }

                RectTransform rect = candidate.RectTransform;
                if (rect != null && RectTransformUtility.RectangleContainsScreenPoint(rect, point))
                {
                    result.Add(candidate);
                }
            }
            return result;
        }
    }
}
