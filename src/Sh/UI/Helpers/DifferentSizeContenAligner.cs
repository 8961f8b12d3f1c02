// ReSharper disable once RedundantUsingDirective - not redundant unity version

using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI.Helpers
{
    /// <summary> Выравнивает дочерние элементы в центре. В отличие от grid layout скрывающим дочерние увеличивает полученный размер </summary>
    public class DifferentSizeContenAligner : MonoBehaviour
    {
        /// <summary>
        /// Number of rows the children are spread over; it also divides the child count in
        /// GetWidthPerRow.
        /// </summary>
        [SerializeField]
        private int _rowCount;
        [SerializeField]
        private Vector2 _spacing;

        /// <summary>
        /// Lays the children out in _rowCount rows stacked around the parent's origin, placing them
        /// left to right in sibling order and starting a new row once the placed widths pass the
        /// row width from GetWidthPerRow.
        /// </summary>
        public void AlignChildren()
        {
            var rect = this.gameObject.GetComponent<RectTransform>();
            var numChildren = rect.childCount;
            // Zero or one child is left where it is.
            if (numChildren < 2)
            {
                return;
            }
            var children = new System.Collections.Generic.List<RectTransform>();
            float maxRowHeight = 0f;
            for (int i = 0; i < numChildren; i++)
            {
                var c = (RectTransform)rect.GetChild(i);
                //заставляем юнити установить правильный размер
                LayoutRebuilder.ForceRebuildLayoutImmediate(c);
                if (c.sizeDelta.y > maxRowHeight)
                {
                    maxRowHeight = c.sizeDelta.y;
                }
                children.Add(c);
            }
            // Every row uses the tallest child's height: with height 100, two rows and spacing 10
            // the block is 210 tall, the first row centre sits at 55 and the second at -55.
            var absHeight = maxRowHeight * this._rowCount + (this._rowCount - 1) * this._spacing.y;
            float currentRowWitdth = 0f;
            float currentX = 0f;
            float currentY = absHeight / 2 - maxRowHeight / 2;
            float currentRowMaxWidth = this.GetWidthPerRow(numChildren, children);
            while (children.Count > 0)
            {
                var currentTransform = children[0];
                children.RemoveAt(0);

                //корректируем позицию
                if (Math.Abs(currentRowWitdth) < 0.001f)
                {
                    // A row start is detected by an empty running width; the currentX reset done
                    // at a wrap is overwritten here.
                    currentX = -currentRowMaxWidth / 2;
                }
                currentX += currentTransform.sizeDelta.x / 2 /*половину ширины дочернего спрайта*/;
                currentTransform.anchoredPosition = new Vector2(currentX, currentY);
                currentRowWitdth += currentTransform.sizeDelta.x;

                currentX += currentTransform.sizeDelta.x / 2 /*половину ширины дочернего спрайта*/ + this._spacing.x;
                // Running width excludes spacing: three 100-wide children with spacing 10 give a
                // row width of 300, and the wrap comes after the third since 310 exceeds 300.
                if (currentRowWitdth + this._spacing.x > currentRowMaxWidth)
                {
                    currentY -= maxRowHeight + this._spacing.y;
                    currentX = 0f;
                    currentRowWitdth = 0f;
                    currentRowMaxWidth = this.GetWidthPerRow(numChildren, children);
                }
            }
        }

        //пока работает в предположении что дочерние выравнены таким образом чтобы максимальное значение ширины было первым
        private float GetWidthPerRow(int numChildren, System.Collections.Generic.IList<RectTransform> list)
        {
            // Allows count / rows plus the remainder per row, summed from the front of the
            // remaining list: 5 children in 2 rows give 3.
            int maxChildrenPerRow = numChildren / this._rowCount + numChildren % this._rowCount;
            float maxWidthPerRow = 0f;
            for (var j = 0; j < maxChildrenPerRow && j < list.Count; j++)
            {
                maxWidthPerRow += list[j].sizeDelta.x;
            }
            return maxWidthPerRow;
        }
    }
}
