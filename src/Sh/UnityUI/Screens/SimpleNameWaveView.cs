/*
 * Shows attacker and defender names with a row of zone points, marking points below the current
 * zone as passed, the current one as current and the rest as next. Init clones the point prefab
 * once per zone, and Hide destroys the clones and hides the names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens
{
	public class SimpleNameWaveView : MonoBehaviour, IZoneNumView
	{
		[SerializeField] private Text _attackerTextField;
		[SerializeField] private Text _defenderTextField;
		[SerializeField] private SimpleWavePoint _wavePointPrefab;

		private readonly List<IWavePointView> _zonePoints = new List<IWavePointView>();

		public void Init(string attackerName, string defenderName, int lastZoneNum)
		{
			_attackerTextField.gameObject.SetActive(true);
			_attackerTextField.text = attackerName;
			_defenderTextField.gameObject.SetActive(true);
			_defenderTextField.text = defenderName;
			
			// With lastZoneNum 0 or less no points are made and the initial update is skipped;
			// lastZoneNum 2 makes three points, 0 to 2.
			if (lastZoneNum <= 0)
				return;

			for (var zoneNum = 0; zoneNum <= lastZoneNum; zoneNum++)
			{
				// Clones go under the prefab's own parent, and Hide destroys only the clones,
				// never the prefab.
				var point = Instantiate<SimpleWavePoint>(_wavePointPrefab, _wavePointPrefab.transform.parent, true);
				point.gameObject.SetActive(true);
				point.Init(zoneNum);
				_zonePoints.Add(point);
			}
			
			UpdateZoneNum(0);
		}

		public void Hide()
		{
			_attackerTextField.gameObject.SetActive(false);
			_defenderTextField.gameObject.SetActive(false);
			foreach (var zonePoint in _zonePoints)
			{
				zonePoint.Destroy();
			}
			_zonePoints.Clear();
		}

		public void UpdateZoneNum(int zoneNum)
		{
			foreach (var point in _zonePoints)
			{
				if (point.WaveNum == zoneNum)
				{
					point.SetState(WavePointState.Current);
				}
				else if (point.WaveNum < zoneNum)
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
