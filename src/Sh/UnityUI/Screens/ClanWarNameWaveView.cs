/*
 * Shows both sides of a clan war battle with names, emblems and a row of wave points each, and
 * tracks which wave each side is on as the zone number changes. Init fills the wave-name lookups,
 * sets up both clan labels and instantiates one point per wave under each root. UpdateZoneNum then
 * advances the wave counters and restates every point through its SetState. Hide destroys the
 * points and clears both lists, while the name dictionaries keep earlier entries unless a later
 * Init overwrites them.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens
{
	public class ClanWarNameWaveView : MonoBehaviour, IZoneNumView
	{
		[SerializeField] private ClanNameWithEmblem _attackerClanInfo;
		[SerializeField] private ClanNameWithEmblem _defenderClanInfo;
		[SerializeField] private Transform _attackerWaveRoot;
		[SerializeField] private Transform _defenderWaveRoot;
		[SerializeField] private ClanWavePoint _wavePointPrefab;
		[SerializeField] private Text _attackerWaveName;
		[SerializeField] private Text _defenderWaveName;

		private int _zoneNum = 0;
		private readonly List<IWavePointView> _attackerZonePoints = new List<IWavePointView>();
		private readonly List<IWavePointView> _defenderZonePoints = new List<IWavePointView>();
		private readonly Dictionary<int, string> _attackerWaveNames = new Dictionary<int, string>();
		private readonly Dictionary<int, string> _defenderWaveNames = new Dictionary<int, string>();
		/// <summary>
		/// Start at -1 so the zero-delta branch of the UpdateZoneNum(0) call at the end of Init
		/// raises both to wave 0.
		/// </summary>
		private int _attackerWaveNum = -1;
		private int _defenderWaveNum = -1;
		/// <summary>
		/// Highest wave number each side can reach; points beyond it are shown as unavailable.
		/// </summary>
		private int _lastAttackerWaveNum;
		private int _lastDefenderWaveNum;

		public void Init(OpponentInfo attacker, OpponentInfo defender, int lastAttackerWaveNum, int lastDefenderWaveNum, int maxWaveCount)
		{
			_zoneNum = 0;
			_attackerWaveNum = -1;
			_defenderWaveNum = -1;
			foreach (var waveInfo in attacker.WaveInfosList)
			{
				_attackerWaveNames[waveInfo.WaveNum] = waveInfo.Name;
			}
			foreach (var waveInfo in defender.WaveInfosList)
			{
				_defenderWaveNames[waveInfo.WaveNum] = waveInfo.Name;
			}
			_lastDefenderWaveNum = lastDefenderWaveNum;
			_attackerClanInfo.gameObject.SetActive(true);
			if (attacker.Clan != null)
			{
				_attackerClanInfo.Init(attacker.Clan.Name, attacker.Clan.Standard);
			}
			else
			{
				_attackerClanInfo.Init(attacker.Name, null);
			}
			_defenderClanInfo.gameObject.SetActive(true);
			if (defender.Clan != null)
			{
				_defenderClanInfo.Init(defender.Clan.Name, defender.Clan.Standard);
			}
			else
			{
				_defenderClanInfo.Init(defender.Name, null);
			}
			_lastAttackerWaveNum = lastAttackerWaveNum;
			// The row must reach the higher last wave number; e.g. maxWaveCount 3 with last waves
			// 4 and 2 gives maxNum 4 and five points per side, numbered 0 to 4.
			var maxNum = System.Math.Max(lastAttackerWaveNum, lastDefenderWaveNum);
			if (maxWaveCount < maxNum + 1)
				maxWaveCount = maxNum + 1;
			CreateWaves(maxWaveCount, _attackerWaveRoot, _attackerZonePoints);
			CreateWaves(maxWaveCount, _defenderWaveRoot, _defenderZonePoints);
			// Zone 0 while _zoneNum is already 0 gives a delta of 0, moving both counters from -1
			// to 0.
			UpdateZoneNum(0);
		}

		public void Hide()
		{
			_attackerClanInfo.gameObject.SetActive(false);
			_defenderClanInfo.gameObject.SetActive(false);
			foreach (var zonePoint in _attackerZonePoints)
			{
				zonePoint.Destroy();
			}
			_attackerZonePoints.Clear();
			foreach (var zonePoint in _defenderZonePoints)
			{
				zonePoint.Destroy();
			}
			_defenderZonePoints.Clear();
		}

		private void CreateWaves(int totalWaveCount, Transform root, IList<IWavePointView> container)
		{
			for (var waveNum = 0; waveNum < totalWaveCount; waveNum++)
			{
				// The third argument true keeps the prefab's world transform when parenting the
				// clone under root.
				var waveView = Instantiate<ClanWavePoint>(_wavePointPrefab, root, true);
				waveView.gameObject.SetActive(true);
				// Points under the defender root are flagged as enemy, which selects the hostile
				// color for their upcoming waves.
				waveView.Init(waveNum, root == _defenderWaveRoot);
				container.Add(waveView);
			}
		}

		public void UpdateZoneNum(int zoneNum)
		{
			// A rising zone advances the defender's wave, a falling zone advances the attacker's,
			// and an unchanged zone advances both; e.g. from zone 2, UpdateZoneNum(3) moves the
			// defender from wave 1 to 2 and leaves the attacker as is.
			var delta = zoneNum - _zoneNum;
			if (delta > 0)
			{
				_defenderWaveNum ++;
			}
			else if (delta < 0)
			{
				_attackerWaveNum ++;
			}
			else
			{
				_attackerWaveNum ++;
				_defenderWaveNum ++;
			}
            
			_zoneNum = zoneNum;

			UpdateWaveNum(_attackerZonePoints, _attackerWaveNum, _lastAttackerWaveNum);
			// A wave with no name entry shows an empty label instead of throwing on the lookup.
			_attackerWaveName.text = _attackerWaveNames.ContainsKey(_attackerWaveNum) ? _attackerWaveNames[_attackerWaveNum] : string.Empty;
			UpdateWaveNum(_defenderZonePoints, _defenderWaveNum, _lastDefenderWaveNum);
			_defenderWaveName.text = _defenderWaveNames.ContainsKey(_defenderWaveNum) ? _defenderWaveNames[_defenderWaveNum] : string.Empty;
		}

		/// <summary>
		/// Checks run in order, so a point past maxWaveNum is unavailable even if it equals the
		/// current wave; e.g. current 2 and max 3 give points 0 and 1 passed, 2 current, 3 next and
		/// 4 unavailable.
		/// </summary>
		private void UpdateWaveNum(IList<IWavePointView> points, int currentWaveNum, int maxWaveNum)
		{
			foreach (var point in points)
			{
				if (point.WaveNum > maxWaveNum)
				{
					point.SetState(WavePointState.Unavailable);
				}
				else if (point.WaveNum == currentWaveNum)
				{
					point.SetState(WavePointState.Current);
				}
				else if (point.WaveNum < currentWaveNum)
				{
					point.SetState(WavePointState.Passed);
				}
				else
				{
					point.SetState(WavePointState.Next);
				}
			}
		}
	}
}
