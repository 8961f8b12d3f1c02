/*
 * Grid layout that spreads children over rows as evenly as possible and shifts the shorter rows
 * right by half a cell step so they sit centered between the longer ones. The layout input methods
 * report sizes from the constraint and the child count. SetLayoutHorizontal sizes and anchors
 * every child. SetLayoutVertical then groups the children into rows and sets their positions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Sh.UnityUI
{
    public class ShiftingGridLayoutGroup : UnityEngine.UI.LayoutGroup
    {
        /// <summary>
        /// Which corner should the first cell be placed in?
        /// </summary>
        [SerializeField]
        protected Corner m_StartCorner = Corner.UpperLeft;
        public Corner startCorner { get { return m_StartCorner; } set { SetProperty(ref m_StartCorner, value); } }

        /// <summary>
        /// Which axis should cells be placed along first
        /// </summary>
        [SerializeField]
        protected Axis m_StartAxis = Axis.Horizontal;
        public Axis startAxis { get { return m_StartAxis; } set { SetProperty(ref m_StartAxis, value); } }

        /// <summary>
        /// The size to use for each cell in the grid.
        /// </summary>
        [SerializeField]
        protected Vector2 m_CellSize = new Vector2(100, 100);
        public Vector2 cellSize { get { return m_CellSize; } set { SetProperty(ref m_CellSize, value); } }

        /// <summary>
        /// The spacing to use between layout elements in the grid on both axes.
        /// </summary>
        [SerializeField]
        protected Vector2 m_Spacing = Vector2.zero;
        public Vector2 spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }

        /// <summary>
        /// Which constraint to use for the GridLayoutGroup.
        /// </summary>
        [SerializeField]
        protected Constraint m_Constraint = Constraint.Flexible;
        public Constraint constraint { get { return m_Constraint; } set { SetProperty(ref m_Constraint, value); } }

        /// <summary>
        /// How many cells to use for the constraint.
        /// </summary>
        [SerializeField]
        protected int m_ConstraintCount = 2;
        /// <summary>
        /// Clamped to at least 1 by the setter; the count calculations divide by this value.
        /// </summary>
        public int constraintCount { get { return m_ConstraintCount;} set { SetProperty(ref m_ConstraintCount, Mathf.Max(1, value)); } }

        protected ShiftingGridLayoutGroup()
        {
        }

        /// <summary>
        /// Reports widths in columns. Fixed columns use the count directly. Fixed rows need
        /// ceil(children / rows) columns, where subtracting 0.001 keeps an exact quotient like 6/3
        /// at 2. Flexible allows one column at minimum and prefers a near-square grid, so 10
        /// children prefer ceil(sqrt 10) = 4 columns. Width is padding plus columns × (cell +
        /// spacing), minus the one trailing gap.
        /// </summary>
        public override void CalculateLayoutInputHorizontal()
        {
            // The base call rebuilds rectChildren from the active children, and every count below
            // reads that list.
            base.CalculateLayoutInputHorizontal();

            int minColumns = 0;
            int preferredColumns = 0;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                minColumns = preferredColumns = m_ConstraintCount;
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                minColumns = preferredColumns = Mathf.CeilToInt((rectChildren.Count / (float) m_ConstraintCount) - 0.001f);
            }
            else
            {
                minColumns = 1;
                preferredColumns = Mathf.CeilToInt(Mathf.Sqrt(rectChildren.Count));
            }

            SetLayoutInputForAxis(
                padding.horizontal + (cellSize.x + spacing.x) * minColumns - spacing.x,
                padding.horizontal + (cellSize.x + spacing.x) * preferredColumns - spacing.x,
                -1, 0);
        }

        /// <summary>
        /// Min and preferred heights are equal. In flexible mode the row count depends on the
        /// current width, which the layout system settles in the horizontal pass first.
        /// </summary>
        public override void CalculateLayoutInputVertical()
        {
            int minRows = 0;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                minRows = Mathf.CeilToInt(rectChildren.Count / (float) m_ConstraintCount - 0.001f);
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                minRows = m_ConstraintCount;
            }
            else
            {
                float width = rectTransform.rect.size.x;
                // Adding one spacing before dividing accounts for n cells having only n - 1 gaps.
                // Width 330, padding 20, cell 100 and spacing 5 give floor(315.001 / 105) = 3
                // columns.
                int cellCountX = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
                minRows = Mathf.CeilToInt(rectChildren.Count / (float) cellCountX);
            }

            float minSpace = padding.vertical + (cellSize.y + spacing.y) * minRows - spacing.y;
            SetLayoutInputForAxis(minSpace, minSpace, -1, 1);
        }

        public override void SetLayoutHorizontal()
        {
            SetCellsAlongAxis(0);
        }

        public override void SetLayoutVertical()
        {
            SetCellsAlongAxis(1);
        }

        private void SetCellsAlongAxis(int axis)
        {
            // Normally a Layout Controller should only set horizontal values when invoked for the horizontal axis
            // and only vertical values when invoked for the vertical axis.
            // However, in this case we set both the horizontal and vertical position when invoked for the vertical axis.
            // Since we only set the horizontal position and not the size, it shouldn't affect children's layout,
            // and thus shouldn't break the rule that all horizontal layout must be calculated before all vertical layout.
            if (axis == 0)
            {
                // Only set the sizes when invoked for horizontal axis, not the positions.
                for (int i = 0; i < rectChildren.Count; i++)
                {
                    RectTransform rect = rectChildren[i];

                    // Driven properties become read-only in the inspector and are released when
                    // the tracker is cleared.
                    m_Tracker.Add(this, rect,
                        DrivenTransformProperties.Anchors |
                        DrivenTransformProperties.AnchoredPosition |
                        DrivenTransformProperties.SizeDelta);

                    // Top-left anchors match the left and top edges that SetChildAlongAxis
                    // measures positions from.
                    rect.anchorMin = Vector2.up;
                    rect.anchorMax = Vector2.up;
                    rect.sizeDelta = cellSize;
                }
                return;
            }

            float width = rectTransform.rect.size.x;
            float height = rectTransform.rect.size.y;

            int cellCountX = 1;
            int cellCountY = 1;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                cellCountX = m_ConstraintCount;
                cellCountY = Mathf.CeilToInt(rectChildren.Count / (float) cellCountX - 0.001f);
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                cellCountY = m_ConstraintCount;
                cellCountX = Mathf.CeilToInt(rectChildren.Count / (float) cellCountY - 0.001f);
            }
            else
            {
                // A non-positive step cannot be divided by, so the count is treated as unlimited
                // and every child fits in one row.
                if (cellSize.x + spacing.x <= 0)
                    cellCountX = int.MaxValue;
                else
                    cellCountX = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));

                if (cellSize.y + spacing.y <= 0)
                    cellCountY = int.MaxValue;
                else
                    cellCountY = Mathf.Max(1, Mathf.FloorToInt((height - padding.vertical + spacing.y + 0.001f) / (cellSize.y + spacing.y)));
            }

            // Decodes startCorner bitwise: the low bit selects the right side and the next bit the
            // lower side. UpperRight (1) gives cornerX 1 and cornerY 0.
            int cornerX = (int)startCorner % 2;
            int cornerY = (int)startCorner / 2;

            int cellsPerMainAxis, actualCellCountX, actualCellCountY;
            var rowCollection = new RowCollection();

            {
                if (startAxis == Axis.Horizontal)
                {
                    // Rows are built and balanced only when children outnumber the columns;
                    // otherwise all children go into one unshifted row.
                    if (rectChildren.Count > 0 && rectChildren.Count > cellCountX)
                    {
                        // rowsCount is ceil(children / columns), each row takes the floor share,
                        // and the first remainItems rows take one extra. For example, 7 children
                        // in 3 columns give 3 rows with 2 each and 1 left over, so the rows hold
                        // 3, 2 and 2 items.
                        int rowsCount = ((rectChildren.Count - 1)/cellCountX) + 1;
                        int minItemsPerRow = rectChildren.Count / rowsCount;
                        int remainItems = rectChildren.Count % rowsCount;

                        var itemsIndex = -1;
                        bool isShifting = false;

                        for (int i = 0; i < rowsCount; i++)
                        {
                            var row = new RowData();
                            for (int j = 0; j < minItemsPerRow; j++)
                            {
                                if (++itemsIndex >= rectChildren.Count)
                                    break;

                                row.Add(rectChildren[itemsIndex]);
                            }

                            // Once the longer rows are used up, each following row is one item
                            // shorter and is offset by (cell + spacing) / 2, which centers it
                            // under the full rows. When the division is exact, isShifting stays
                            // false and no row is offset.
                            if (remainItems > 0)
                            {
                                row.Add(rectChildren[++itemsIndex]);
                                --remainItems;
                                isShifting = true;
                            }
                            else if (isShifting)
                            {
                                row.Offset = (cellSize.x + m_Spacing.x)/2.0f;
                            }

                            if (row.Count > 0)
                                rowCollection.Add(row);
                        }

                        // The widest row sets the column count used to size the block, and the
                        // shifted rows fit within that width.
                        var maxItemsInRow = rowCollection.Rows.Select(r => r.Count).Max();
                        actualCellCountX = Mathf.Clamp(cellCountX, 1, maxItemsInRow);
                        actualCellCountY = rowCollection.Rows.Count;
                    }
                    else
                    {
                        actualCellCountX = Mathf.Clamp(cellCountX, 1, rectChildren.Count);
                        actualCellCountY = 1;
                        // This row holds the same list object that rectChildren returns, not a
                        // copy.
                        rowCollection.Add(new RowData(rectChildren));
                    }
                }
                else
                {
                    Sh.Utils.Log.Logger.Warning("ShoftingGrid vertical layuout not implemented");
                    cellsPerMainAxis = cellCountY;
                    actualCellCountY = Mathf.Clamp(cellCountY, 1, rectChildren.Count);
                    actualCellCountX = Mathf.Clamp(cellCountX, 1, Mathf.CeilToInt(rectChildren.Count / (float) cellsPerMainAxis));
                }

                // Size of the whole grid block, which GetStartOffset aligns inside the padded rect
                // according to childAlignment.
                Vector2 requiredSpace = new Vector2(
                    actualCellCountX * cellSize.x + (actualCellCountX - 1) * spacing.x,
                    actualCellCountY * cellSize.y + (actualCellCountY - 1) * spacing.y
                );

                {
                    Vector2 startOffset = new Vector2(
                        GetStartOffset(0, requiredSpace.x),
                        GetStartOffset(1, requiredSpace.y)
                    );

                    for (int i = 0; i < rowCollection.Rows.Count; i++)
                    {
                        RowData row = rowCollection.Rows[i];

                        int rowIndex = i;
                        // For lower start corners the row order is reversed so the first row lands
                        // at the bottom.
                        if (cornerY == 1)
                        {
                            rowIndex = rowCollection.Rows.Count - 1 - rowIndex;
                        }

                        for (int j = 0; j < row.Items.Count; j++)
                        {
                            RectTransform rect = row.Items[j];

                            int itemIndex = j;
                            // For right start corners items are counted from the right within
                            // their own row. The row's Offset is added afterward, so shifted rows
                            // move right whichever corner is chosen.
                            if (cornerX == 1)
                            {
                                itemIndex = row.Count - 1 - itemIndex;
                            }

                            var itemPos = startOffset.x + (cellSize[0] + spacing[0])*itemIndex + row.Offset;
                            SetChildAlongAxis(rect, 0, itemPos, cellSize[0]);
                            SetChildAlongAxis(rect, 1, startOffset.y + (cellSize[1] + spacing[1])*rowIndex, cellSize[1]);
                        }
                    }
                }
            }
        }

        private class RowCollection
        {
            private readonly List<RowData> _rows = new List<RowData>();

            public List<RowData> Rows
            {
                get { return _rows; }
            }

            public void Add(RowData row)
            {
                _rows.Add(row);
            }
        }

        /// <summary>
        /// One row's children in placement order plus a horizontal shift shared by all of them. The
        /// parameterless constructor starts an empty list; the other wraps the list it is given.
        /// </summary>
        private class RowData
        {
            private readonly List<RectTransform> _items;

            public RowData()
            {
                _items = new List<RectTransform>();
            }

            public RowData(List<RectTransform> items)
            {
                _items = items;
            }

            public List<RectTransform> Items
            {
                get { return _items; }
            }

            public int Count
            {
                get { return _items.Count; }
            }

            public float Offset { get; set; }

            public void Add(RectTransform item)
            {
                _items.Add(item);
            }
        }

        /// <summary>
        /// Read as two bits in SetCellsAlongAxis (value % 2 for right, value / 2 for lower), so
        /// changing these numbers changes placement.
        /// </summary>
        public enum Corner
        {
            UpperLeft = 0,
            UpperRight = 1,
            LowerLeft = 2,
            LowerRight = 3
        }

        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }
    }
}
