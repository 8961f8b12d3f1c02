/*
 * Upgrade dialog of a spell factory room. Its progress panel shows battle slots now, after the
 * upgrade and at the maximum grade, and icons list the spells the next grade adds.
 * InitProgressPanel pads and shows the middle container, moves _spellsContainer into it, fills the
 * page, and hides the warning when the upgrade is not restricted. InitPage reads the
 * SpellFactoryArticle of the current, next and maximum grades, then calls InitSpells.
 */
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class SpellFactoryRoomUpgradeDialog : ProgressUpgradeRoomDialog
	{
		[SerializeField]
		private IconWithTooltip _iconPrefab;

		[SerializeField]
		private RectTransform _spellsContainer;

		[SerializeField]
		private RectTransform _spellsContent;

		[SerializeField]
		private Vector2Int _midContainerLayoutOffset;

		protected override void InitProgressPanel()
		{
			// The offset's x sets the top padding and its y sets the bottom padding.
			_progressPanel.MidContainer.GetComponent<VerticalLayoutGroup>().padding = new RectOffset(0, 0, _midContainerLayoutOffset.x, _midContainerLayoutOffset.y);
			_progressPanel.DisableDescription();
			_progressPanel.MidContainer.gameObject.SetActive(true);
			_spellsContainer.transform.SetParent(_progressPanel.MidContainer, false);
			InitPage();
			if (!_upgradeRoom.UpgradeRestricted())
			{
				DisableWarning();
			}
		}

		private void InitPage()
		{
			SpellFactoryArticle article = room.Room.GetExtension<SpellFactoryArticle>(SpellFactoryArticle.Ext);
			// The next grade is looked up by id, grade plus one and the same stack size.
			SpellFactoryArticle nextArticle = DataHelper.GetRoom(room.Room.Id, room.Room.Grade + 1, room.Room.StackSize).GetExtension<SpellFactoryArticle>(SpellFactoryArticle.Ext);
			SpellFactoryArticle maxArticle = DataHelper.GetRoomMaxGrade(room.Room).GetExtension<SpellFactoryArticle>(SpellFactoryArticle.Ext);
			int battleSlotsCount = article.BattleSlotsCount;
			int nextBattleSlotsCount = nextArticle.BattleSlotsCount;
			int maxBattleSlotsCount = maxArticle.BattleSlotsCount;
			int slotsGained = nextBattleSlotsCount - battleSlotsCount;
			// For example, going from 3 to 5 slots shows "+2", while no gain hides the next text.
			if (slotsGained == 0)
			{
				_progressPanel.Panel.HideNextText();
			}
			else
			{
				_progressPanel.Panel.SetNextText("+" + StringUtils.FormatInt(nextBattleSlotsCount - battleSlotsCount));
			}
			// The arguments are the maximum, current and next battle slot counts.
			_progressPanel.Panel.SetProgress(maxBattleSlotsCount, battleSlotsCount, nextBattleSlotsCount);
			InitSpells();
		}

		private void InitSpells()
		{
			var spellForRoomArticle = DataHelper.Spells.GetSpellForRoomArticle(room.Room);
			var nextGradeSpells = DataHelper.Spells.GetSpellForRoomArticle(DataHelper.GetRoom(room.Room.Id, room.Room.Grade + 1, room.Room.StackSize));
			foreach (Spell item in nextGradeSpells)
			{
				// Only spells that the next grade has and the current one does not get an icon.
				if (!spellForRoomArticle.Contains(item))
				{
					IconWithTooltip iconWithTooltip = Object.Instantiate(_iconPrefab, _spellsContent, false);
					iconWithTooltip.Init(item.Icon, item.Name, false);
				}
			}
		}
	}
}
