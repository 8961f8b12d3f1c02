/*
 * Places defences through a LocationDefencesDisplay set up for battle placement and maps each
 * battle object id to a BattleDefence wrapping the placed object. Lookups, sound stopping and
 * clearing all go through that map.
 */
using System.Collections.Generic;
using Sh.Defence;
using Sh.ServerInteraction;
using Sh.Utils;
using UnityEngine;
using Log = Sh.Utils.Log;

namespace Sh.Battle
{
	public class BattleDefencesDisplay
	{
		private readonly LocationDefencesDisplay _display;
		private readonly Dictionary<int, BattleDefence> _battleIdToDefence;

		public BattleDefencesDisplay(Transform parent)
		{
			_display = new LocationDefencesDisplay(parent, LocationDefenceObject.PlacementType.Battle);
			_battleIdToDefence = new Dictionary<int, BattleDefence>();
		}

		public void AddDefense(IDefenceSubtypeRecord defenceSubtypeRecord, BattleObject battleObjectData)
		{
			// A repeated id is logged and rejected before anything is placed, so the display never
			// gets an extra object for it.
			if (_battleIdToDefence.ContainsKey(battleObjectData.Id))
			{
				Log.Logger.Error("BattleDefencesDisplay.AddDefense already contains id "+battleObjectData.Id);
				return;
			}

			ILocationDefenceObject defenceObject = _display.AddDefense(defenceSubtypeRecord);
			_battleIdToDefence[battleObjectData.Id] = new BattleDefence(battleObjectData, defenceObject);
		}

		public void Clear()
		{
			// The map and the display are cleared together, so no BattleDefence is left pointing
			// at a removed object.
			_battleIdToDefence.Clear();
			_display.Clear();
		}

		public BattleDefence GetDefence(int id)
		{
			// Unknown ids give null rather than an error.
			return _battleIdToDefence.ContainsKey(id) ? _battleIdToDefence[id] : null;
		}

		public void StopSounds()
		{
			foreach (BattleDefence battleDefence in _battleIdToDefence.Values)
			{
				battleDefence.StopSounds();
			}
		}
	}
}
