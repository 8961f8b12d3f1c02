/*
 * Fills one casualty slot with a unit's name, photo and health. Frame and background colours come
 * from the player palette pair for attackers and from the enemy pair otherwise.
 */
using Sh.Battle;
using Sh.UnityUI.ProgressBars;
using Sh.Units;
using UnityEngine;
using UnityEngine.UI;

namespace Sh
{
	public class CasualtiesUnitSlot : MonoBehaviour
	{
		[SerializeField] private RawImage _photo;
		[SerializeField] private Text _unitName;
		[SerializeField] private BaseProgressBar _progressBar;
		[SerializeField] private Image _frame;
		[SerializeField] private Image _background;
		[SerializeField] private SlotColor _playerColors;
		[SerializeField] private SlotColor _enemyColors;

		public void Init(BattleUnit unit, bool isAttacker)
		{
			_unitName.text = unit.Name;

			UnitPhotoComponent.Apply(_photo, unit, UnitPhotoSettings.Default);

			// Maximum health is passed as the bar's full value and current health as its fill.
			_progressBar.SetProgress(unit.MaxHealth, unit.Health);

			_frame.color = Palette.GetColor(isAttacker ? _playerColors.frame : _enemyColors.frame);
			_background.color = Palette.GetColor(isAttacker ? _playerColors.back : _enemyColors.back);
		}

		/// <summary>
		/// Pair of palette keys, one for the frame and one for the background, set in the
		/// inspector.
		/// </summary>
		[System.Serializable]
		private struct SlotColor
		{
			public Palette.Elements frame;
			public Palette.Unit back;
		}
	}
}
