/*
 * Builds a list of casualty slots. Each AddUnit call spawns one slot in the grid and then resizes
 * the grid to fit.
 */
using Sh.Battle;
using UnityEngine;
using UnityEngine.UI;

namespace Sh
{
	public class CasualtiesPanel : MonoBehaviour
	{
		[SerializeField] private GridLayoutGroup _grid;
		[SerializeField] private CasualtiesUnitSlot _slotPrefab;

		public void AddUnit(BattleUnit battleUnit, bool isAttacker)
		{
			var slot = Instantiate(_slotPrefab);
			slot.Init(battleUnit, isAttacker);
			var gridRectTransform = _grid.GetComponent<RectTransform>();
			slot.transform.SetParent(gridRectTransform, false);
			// Height is every child times (cell + spacing), minus one spacing. For example, cell
			// 100, spacing 10 and three slots give 320.
			gridRectTransform.sizeDelta = new Vector2(gridRectTransform.sizeDelta.x, (_grid.cellSize.y + _grid.spacing.y) * gridRectTransform.childCount - _grid.spacing.y);
		}
	}
}
