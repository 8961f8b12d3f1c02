/*
 * Lists the spells that the room's next grade makes available, as info slots, and opens a centred
 * tooltip when one is clicked. InitUpgradeRoom turns the restriction warning on or off and keeps
 * only the factory spells that have a grade tied to the current room grade plus one. It sorts them
 * with SpellUpgradeFactoryDialog.SortSpells and rebuilds the container. OnSpellClick finds the
 * same grade again to fill the tooltip.
 */
using System;
using System.Linq;
using Sh;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.SpellFactories;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.UnityUI.Dialogs
{
	public class SpellUpgradeRoomUpgradeDialog : BaseUpgradeRoomDialog
	{
		[SerializeField]
		private RectTransform _spellsContainer;

		[SerializeField]
		private GridLayoutGroup _grid;

		[SerializeField]
		private SpellFactoryUISlot _slotPrefab;

		protected override void InitUpgradeRoom()
		{
			// A null _upgradeRoom counts as not restricted, so the warning is disabled.
			bool restricted = _upgradeRoom != null && _upgradeRoom.UpgradeRestricted();
			if (restricted)
			{
				SetWarning();
			}
			else
			{
				DisableWarning();
			}
			// For example, a grade-2 room keeps only the spells that have a grade whose
			// UpgradeRoomGrade is 3.
			int nextRoomGrade = base.room.Room.Grade + 1;
			var list = DataHelper.Spells.GetSpellsForUpgradeFactory(base.room.Room.Id).Where(delegate(Spell spell)
			{
				return spell.GradesList.Any((Spell.Types.Grade grade) => grade.UpgradeRoomGrade == nextRoomGrade);
			}).ToList();
			list.Sort(SpellUpgradeFactoryDialog.SortSpells);
			UIUtils.DestroyChildren(_spellsContainer);
			foreach (Spell item in list)
			{
				SpellFactoryUISlot spellFactoryUISlot = UnityEngine.Object.Instantiate(_slotPrefab, _spellsContainer, false);
				// The per-iteration copy is what the click delegate captures.
				Spell spellCopy = item;
				spellFactoryUISlot.InitAsInfo(item, false, false, delegate
				{
					OnSpellClick(spellCopy);
				});
			}
			// With more than six slots, the grid aligns to the middle left and its pivot moves to
			// the top-left corner.
			if (list.Count > 6)
			{
				_grid.childAlignment = TextAnchor.MiddleLeft;
				_grid.GetComponent<RectTransform>().pivot = new Vector2(0f, 1f);
			}
		}

		private void OnSpellClick(Spell spell)
		{
			int nextRoomGrade = base.room.Room.Grade + 1;
			Spell.Types.Grade grade = spell.GradesList.FirstOrDefault((Spell.Types.Grade spellGrade) => spellGrade.UpgradeRoomGrade == nextRoomGrade);
			// When no grade matches, the error is logged and the spell's last grade is used.
			if (grade == null)
			{
				Sh.Utils.Log.Logger.Error("SpellUpgradeRoomUpgradeDialog.OnSpellClick no nextSpellGrade");
				grade = spell.GradesList.Last();
			}
			SpellFactoryInfoTooltip spellFactoryInfoTooltip = Main.Instance.GuiManager.ShowTooltip<SpellFactoryInfoTooltip>(this, Vector3.zero);
			spellFactoryInfoTooltip.InitAsInfo(spell, grade.Grade_, false);
			// The tooltip is moved under this dialog's parent and then centred over this dialog's
			// RectTransform.
			spellFactoryInfoTooltip.transform.SetParent(base.transform.parent, false);
			spellFactoryInfoTooltip.ShowInCenter(GetComponent<RectTransform>());
		}
	}
}
