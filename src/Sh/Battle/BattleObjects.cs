/*
 * Holds the visual side of one battle: the units keyed by id, the display of defender defences,
 * and two player objects that have no units of their own. Init must run before AddUnit, because it
 * creates the "units" GameObject that every added unit is parented to. Init builds the players
 * from the entry with Id 0 and the defences from defender entries. GetObjectById resolves an id
 * across players, units and defences in that order. Clear destroys the holder and drops the
 * players, so the next Init builds new ones.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Animations;
using Sh.Battle.View;
using Sh.Defence;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;
using UnityEngine;
using Log = Sh.Utils.Log;

namespace Sh.Battle {

	public class BattleObjects
	{
		GameObject _unitsHolder;
		/// <summary>
		/// Keyed by each unit's Id; AddUnit logs a duplicate id and then overwrites the earlier
		/// unit.
		/// </summary>
		readonly Dictionary<int,BattleUnit> _units = new Dictionary<int, BattleUnit>();
		BattleDefencesDisplay _defences;
		BattlePlayer _battlePlayer;
		BattlePlayer _refundPlayer;

		/// <summary>
		/// Units are cleared, but players survive a repeated Init unless Clear ran first.
		/// </summary>
		public void Init(IList<BattleObject>  battleObjects, BattleScene scene, Transform effectsParent) {
			_unitsHolder = new GameObject("units");
			_units.Clear();
			InitBattlePlayer(battleObjects, effectsParent);
			InitDefences(battleObjects, scene.BackgroundTransform);
		}

		void InitBattlePlayer(IList<BattleObject>  battleObjects, Transform effectsParent) {
			// Players are built only once until Clear nulls them, so a later Init keeps the
			// abilities read the first time.
			if(_battlePlayer != null) {
				return;
			}
			BattleObject battlePlayerData = null;
			foreach(BattleObject obj in battleObjects) {
				// Only the entry with Id 0 supplies player abilities; if there is none, both
				// players start with empty ability lists.
				if(obj.Id == 0) {
					battlePlayerData = obj;
					break;
				}
			}
			_battlePlayer = new BattlePlayer(0, (battlePlayerData != null)? battlePlayerData.AbilitiesList : new List<BattleObject.Types.ObjectAbility>(), false, effectsParent );
			// Shares the same abilities but has id -100 and is flagged as defender, so
			// GetObjectById can tell the two apart.
			_refundPlayer = new BattlePlayer(-100, (battlePlayerData != null)? battlePlayerData.AbilitiesList : new List<BattleObject.Types.ObjectAbility>(), true, effectsParent);
		}

		void InitDefences(IList<BattleObject> battleObjects, Transform background) {
			_defences = new BattleDefencesDisplay(background);
			foreach(BattleObject obj in battleObjects) {
				if(!obj.HasDefence) {
					continue;
				}
				// Only defender-side defences are displayed; an attacker entry with a defence is
				// logged and skipped.
				if(obj.Side != BattleObject.Types.Side.DEFENDER) {
					Log.Logger.Error("InitDefences only defenders are supported");
					continue;
				}

				DefenceObject defenceData = obj.Defence;

				// A missing base type is skipped without a log, while a subtype missing from the
				// built record is logged below.
				DefenceType baseRecord = DataHelper.DefenceData.GetTypeForSubtype(defenceData.Id);
				if(baseRecord == null) {
					continue;
				}
				// The record is built at the object's grade so the matching subtype reflects that
				// grade.
				DefenceTypeRecord type = new DefenceTypeRecord(baseRecord, defenceData.Grade, true, null);

				IDefenceSubtypeRecord record = type.GetSybTypes().FirstOrDefault(record1 => record1.Id == defenceData.Id);

				if(record != null) {
					_defences.AddDefense(record, obj);
				} else {
					Log.Logger.Error("InitDefences cannot create defence record (wrong settings or data) for "+ defenceData.Id);
				}
			}
		}

		public void PlayResult( bool win ) {
			foreach(BattleUnit unit in _units.Values) {
				// The win animation plays only on a win, but flying texts are cleared in both
				// cases.
				if(win) {
					unit.PlayWinAnimation();
				}
				unit.ClearFlyingTexts();
			}
		}

		public void StopSounds() {
			_defences.StopSounds();
		}

		public void StopUnits() {
			foreach(BattleUnit unit  in _units.Values) {
				// Dead units are left in whatever animation they are in.
				if(unit != null && !unit.IsDead) {
					unit.SkeletonAnimation.SetAnimation(AnimationData.IDLE);
				}
			}
		}

		// ===========================================================
		// public getters
		// ===========================================================

		public BattleUnit GetUnitById(int id) {
			if(_units.ContainsKey(id)) {
				return _units[id];
			}
			Log.Logger.Error("GetUnitById no unit with id "+id);
			return null;
		}

		public IEnumerable<BattleUnit> GetUnits() {
			return _units.Values;
		}

		public IVisualizedBattleObject GetObjectById(int id) {
			// Players are checked first, so ids 0 and -100 resolve to a player even if a unit or
			// defence shares that id.
			if(_battlePlayer != null && _battlePlayer.Id == id) {
				return _battlePlayer;
			}

			if(_refundPlayer != null && _refundPlayer.Id == id) {
				return _refundPlayer;
			}

			BattleUnit unit;
			_units.TryGetValue(id, out unit);
			if(unit != null) {
				return unit;
			}


			BattleDefence defence = GetDefenceById(id);
			if(defence != null) {
				return defence;
			}
			Log.Logger.Error("GetBattleObjectById no object with id "+id);
			return null;
		}

		public void Clear() {
			// Destroying the holder in Unity also destroys every unit GameObject parented under
			// it.
			Object.Destroy(_unitsHolder);
			if(_defences != null) {
				_defences.Clear();
				_defences.Clear();
			}
			_units.Clear();
			_battlePlayer = null;
			_refundPlayer = null;
		}

		BattleDefence GetDefenceById(int id) {
			return _defences.GetDefence(id);
		}

		public void AddUnit( BattleUnit unit ) {
			// Passing true keeps the unit's world position while it is reparented.
			unit.transform.SetParent(_unitsHolder.transform, true);
			if(_units.ContainsKey(unit.Id)) {
				Log.Logger.Error("BattleObjects.AddUnit already has unit with id");
			}
			_units[unit.Id] = unit;
		}

		/// <summary>
		/// Only the players move; their effect anchor is recomputed for the new zone.
		/// </summary>
		public void ChangeZone(int zoneNum) {
			if(_battlePlayer != null) {
				_battlePlayer.ChangeZone(zoneNum);
			}
			if(_refundPlayer != null) {
				_refundPlayer.ChangeZone(zoneNum);
			}
		}

	}

}
