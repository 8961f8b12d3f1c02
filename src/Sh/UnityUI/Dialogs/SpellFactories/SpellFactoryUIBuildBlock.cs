/*
 * Lists the spells a production room can make as a set of clickable slots. Refresh sorts them and
 * reuses or creates enough child slots under _slotsParent. Each slot's click is sent on to the
 * handler given in Init. Init must run before Refresh or a cancel click, because both use the
 * stored handler and callback without null checks.
 */
using System;
using System.Collections.Generic;
using Sh.Rooms.SpellFactory;
using Sh.Settings;
using Sh.UI;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.SpellFactories
{
	public class SpellFactoryUIBuildBlock : MonoBehaviour
	{
		[SerializeField]
		private SpellFactoryUISlot _slotPrefab;

		[SerializeField]
		private Transform _slotsParent;

		private Action _onCancelBuildClick;

		private ISpellFactoryUISlotHandler _slotHandler;

		public void OnCancelClick()
		{
			_onCancelBuildClick();
		}

		public void Hide()
		{
			base.gameObject.SetActive(value: false);
		}

		public void Show()
		{
			base.gameObject.SetActive(value: true);
		}

		public void Refresh(SpellFactoryRoom room)
		{
			List<Spell> spellsForProductionFactory = DataHelper.Spells.GetSpellsForProductionFactory(room);
			// Unlocked spells come first, and ties are ordered by ascending Id. For example,
			// locked Id 2, unlocked Id 7 and unlocked Id 3 become 3, 7, 2.
			spellsForProductionFactory.Sort(delegate(Spell a, Spell b)
			{
				bool aUnlocked = room.IsSpellUnlockedForProduction(a);
				bool bUnlocked = room.IsSpellUnlockedForProduction(b);
				return (aUnlocked != bUnlocked) ? ((!aUnlocked) ? 1 : (-1)) : (a.Id - b.Id);
			});
			// Existing child slots are reused, and the child count is matched to the list so that
			// index i below lines up with spell i.
			UIUtils.EnsureChildrenCount(_slotsParent.transform, _slotPrefab, spellsForProductionFactory.Count);
			for (int i = 0; i < spellsForProductionFactory.Count; i++)
			{
				SpellFactoryUISlot component = _slotsParent.transform.GetChild(i).GetComponent<SpellFactoryUISlot>();
				Spell spell = spellsForProductionFactory[i];
				// The loop-local spell is captured, so each slot's click passes its own spell to
				// the handler.
				component.InitAsBuildSlot(spell, room.IsSpellUnlockedForProduction(spell), delegate
				{
					_slotHandler.ClickOnBuildSlot(spell);
				});
			}
		}

		public void Init(Action onCancelBuildClick, ISpellFactoryUISlotHandler slotHandler)
		{
			_onCancelBuildClick = onCancelBuildClick;
			_slotHandler = slotHandler;
		}
	}
}
