/*
 * Lays out an offer page over two pre-built cell grids, small and big. GetCell maps a cell
 * position to a child of the grid's root by row-major index, and GetSizeDelta sizes a text place
 * by the cells it spans. Description texts are instantiated under this object and tracked, so
 * Clear can destroy them. Clear also hides the unit panel and the info button, so it runs before
 * the grid is filled for another offer.
 */
using System;
using System.Collections.Generic;
using Sh.Storage;
using Sh.Units;
using UnityEngine;
using UnityEngine.UI;
using static Sh.Settings.OfferWindowScheme.Types;

namespace Sh.UnityUI.Offer
{
    /// <summary>
    /// The offer page's layout grid: rows of small and of big cells (children of their roots,
    /// row by row), the description texts placed on it, the unit an offer is for, and the info
    /// button.
    /// </summary>
    public class OfferSchemeGrid : MonoBehaviour
    {
        [SerializeField] RectTransform _smallCells;
        [SerializeField] RectTransform _bigCells;
        /// <summary>
        /// Cells per row, used to turn a row and a column into a child index; it has to match how
        /// the root's children are arranged.
        /// </summary>
        [SerializeField] int _smallColumns = 8;
        [SerializeField] int _bigColumns = 4;
        /// <summary>
        /// Size of one cell as used by GetSizeDelta; it is not read from the cells themselves.
        /// </summary>
        [SerializeField] Vector2 _smallCellSize = new Vector2(64f, 64f);
        [SerializeField] Vector2 _bigCellSize = new Vector2(128f, 128f);
        [SerializeField] OfferDescriptionText _textPrefab;
        [SerializeField] GameObject _unitPanel;
        [SerializeField] Text _unitName;
        [SerializeField] Image _itemIcon;
        [SerializeField] Text _unitValue;
        [SerializeField] Button _infoButton;

        /// <summary>
        /// Only texts created through CreateText are listed here, and only these are destroyed by
        /// Clear.
        /// </summary>
        readonly List<OfferDescriptionText> _texts = new List<OfferDescriptionText>();

        public void Clear()
        {
            foreach (var text in _texts)
            {
                Destroy(text.gameObject);
            }
            _texts.Clear();
            _unitPanel.SetActive(false);
            _infoButton.gameObject.SetActive(false);
            // Dropped so that a later ShowInfoButton does not also run an earlier offer's tooltip
            // function.
            _infoButton.onClick.RemoveAllListeners();
        }

        public void SetDescription(IList<TextScheme> descriptionScheme)
        {
            foreach (var scheme in descriptionScheme)
            {
                CreateText().Init(scheme);
            }
        }

        /// <summary>
        /// Texts already localized, paired with the schemes by index.
        /// </summary>
        public void SetDescription(IList<TextScheme> descriptionScheme, IList<string> localizedDescriptions)
        {
            // Stops at the shorter list: 3 schemes with 2 texts create 2 texts.
            for (int i = 0; i < descriptionScheme.Count && i < localizedDescriptions.Count; i++)
            {
                CreateText().Init(descriptionScheme[i], localizedDescriptions[i]);
            }
        }

        public void SetUnitForUpgrade(Unit unit, StoredItem item, int stateEquipStatValue)
        {
            _unitPanel.SetActive(true);
            _unitName.text = unit.UnitName;
            // A null item hides only the icon; the name and value still show.
            _itemIcon.gameObject.SetActive(item != null);
            if (item != null)
            {
                _itemIcon.sprite = item.GetIcon();
            }
            _unitValue.text = stateEquipStatValue.ToString();
        }

        public void SetUnitForIncreasePotential(Unit unit, int targetPotential)
        {
            _unitPanel.SetActive(true);
            _unitName.text = unit.UnitName;
            _itemIcon.gameObject.SetActive(false);
            _unitValue.text = targetPotential.ToString();
        }

        /// <summary>
        /// A position past the grid's cells gives the grid's root.
        /// </summary>
        public Transform GetCell(CellSize size, CellPosition position)
        {
            bool big = size == CellSize.CELL_SIZE_BIG;
            var root = big ? _bigCells : _smallCells;
            // Row-major: with 8 small columns, row 2, column 3 gives 2*8+3 = 19, the twentieth
            // child. The column is not checked against the width, so row 0, column 9 gives index
            // 9, the second cell of row 1.
            int index = position.Row * (big ? _bigColumns : _smallColumns) + position.Column;
            return index < root.childCount ? root.GetChild(index) : root;
        }

        /// <summary>
        /// The size of the cells from the place's upper-left to its lower-right cell, both included.
        /// </summary>
        public Vector2 GetSizeDelta(TextPlace place)
        {
            var cell = place.Size == CellSize.CELL_SIZE_BIG ? _bigCellSize : _smallCellSize;
            // Example: a big place from row 0, column 1 to row 1, column 3 spans 3 columns and 2
            // rows, giving 384 by 256 with the default 128 cell.
            int columns = place.LowerRightPosition.Column - place.UpperLeftPosition.Column + 1;
            int rows = place.LowerRightPosition.Row - place.UpperLeftPosition.Row + 1;
            return new Vector2(cell.x * columns, cell.y * rows);
        }

        public void ShowInfoButton(Action<RectTransform> createTooltipFunction)
        {
            _infoButton.gameObject.SetActive(true);
            _infoButton.onClick.RemoveAllListeners();
            // The button's RectTransform is passed to the function at click time.
            _infoButton.onClick.AddListener(() => createTooltipFunction((RectTransform) _infoButton.transform));
        }

        OfferDescriptionText CreateText()
        {
            // Parented to this grid object, not to a cell.
            var text = Instantiate(_textPrefab, transform, false);
            _texts.Add(text);
            // Shown before it is returned, so the caller's Init runs on an active text.
            text.Show();
            return text;
        }
    }
}
