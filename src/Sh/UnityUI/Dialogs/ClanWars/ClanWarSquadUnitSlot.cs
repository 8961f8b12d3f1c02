/*
 * Shows one unit entry in a clan-war squad slot: its stat, battle-class icon, name and photo. A
 * click resolves a Unit for the stored entry and player id through the shared units pool and
 * passes it to the callback given to Init.
 */
using System;
using Sh.ServerInteraction;
using Sh.Units;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.ClanWars
{
	using Sh.UnityUI.Dialogs.ClanWars.Squads;

	public class ClanWarSquadUnitSlot : MonoBehaviour
	{
		[SerializeField]
		private Text _statValue;
		[SerializeField]
		private GameObject _classContainer;
		[SerializeField]
		private Image _classImage;
		[SerializeField]
		private RawImage _photo;
		[SerializeField]
		private Text _unitName;
		private UnitEntry _unitEntry;
		private int _playerId;
		private Action<Unit> _clickAction;

		private UnitsPool _unitsPool;

		public void Init(UnitEntry unit, Action<Unit> onUnitClicked, int playerId, UnitsPool unitsPool)
		{
			_unitsPool = unitsPool;
			_unitEntry = unit;
			_playerId = playerId;
			_clickAction = onUnitClicked;

			// The stat and name texts are optional and are null-checked. The class container,
			// class image and photo are used without a check.
			if (_statValue != null)
			{
				_statValue.text = UnitEntryHelper.GetFighterStat(_unitEntry).ToString();
			}

			var battleClassKey = UnitEntryHelper.GetBattleClass(_unitEntry);
			// A unit with no battle class hides the class container; otherwise the icon comes from
			// that class's data.
			if (battleClassKey == Settings.BattleClassType.None)
			{
				_classContainer.SetActive(false);
			}
			else
			{
				var battleClass = DataHelper.GetBattleClass(battleClassKey);
				_classImage.sprite = Main.Instance.SpriteStorages.BattleClasses.GetSprite(battleClass.Icon);
				_classContainer.SetActive(true);
			}

			if (_unitName != null)
			{
				_unitName.text = _unitEntry.Name;
			}

			UnitPhotoComponent.Apply(_photo, unit);
			_photo.gameObject.SetActive(true);
		}

		public void OnClicked()
		{
			// Requires Init first, since _unitsPool is dereferenced whenever a callback is set.
			if (_clickAction != null)
			{
				_clickAction.Invoke(_unitsPool.GetUnitOrCreateFor(_unitEntry, _playerId, true));
			}
		}
	}
}
