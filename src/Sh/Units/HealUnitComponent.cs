/*
 * Heals a damaged unit in fixed steps over server time. Each tick checks whether the unit is
 * damaged. On a change between healthy and damaged it may restart movement when the unit works in
 * a hospital. While damaged, it adds one heal value per elapsed interval from the chosen heal
 * settings. Settings come, in order, from a custom override, the best hospital when the healing
 * feature is on, the working room, or the castle default.
 */
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;
using UnityEngine;

namespace Sh.Units
{
	public class HealUnitComponent : TimeDependedBehaviour, IUnitStateHolder
	{
		private int _lastHealingTime;

		private Unit _unit;
		
		private bool _wasHealthy;

		private TimeInterval _customHealSettings;

		protected override void Awake()
		{
			base.Awake();
			_unit = GetComponent<Unit>();
		}

		public void SetCustomHealSettings(TimeInterval customInterval)
		{
			_customHealSettings = customInterval;
		}
		
		private void TryChangeMovementStrategy()
		{
			if (!_unit.GetWorker().CurrentWorkingRoomTypeIs(Room.Types.Type.HOSPITAL))
			{
				return;
			}

			_unit.GetMovement().Move();
		}

		public override void UpdateGameTime()
		{
			if (!enabled)
			{
				return;
			}

			if (!_unit.GetStats().Helper().IsDamaged())
			{
				if(!_wasHealthy)
				{
					TryChangeMovementStrategy();
				}
				
				_wasHealthy = true;
				return;
			}

			// Entering the damaged state restarts the clock from now, so time spent healthy does
			// not build up a backlog of heals.
			if (_wasHealthy)
			{
				ResetHealTime();
				TryChangeMovementStrategy();
				_wasHealthy = false;
			}

			TimeInterval settings = GetHealSettings();
			if(_lastHealingTime + settings.Interval > GameTime.ServerTime)
			{
				return;
			}

			// Advancing by one interval rather than jumping to now lets missed intervals catch up
			// one per tick. With last 100, interval 10 and now 135, the next ticks heal at 110,
			// 120 and 130, then wait until 140.
			_lastHealingTime += settings.Interval;
			_unit.GetStats().DeltaCurrent(UnitStat.HEALTH, settings.Value, true);
		}

		private TimeInterval GetHealSettings()
		{
			if(_customHealSettings != null)
			{
				return _customHealSettings;
			}

			if (Main.Instance.Session.Features.HasFeature(LocationFeature.Types.FeatureType.HEALING_IMPROVEMENT))
			{
				TimeInterval maxHealSettings = GetMaxHealSettings();
				if (maxHealSettings != null)
				{
					return maxHealSettings;
				}
			}
			
			// The castle settings, graded by the throne room, apply when the unit has no working
			// room, the room has no heal settings, or it is at first grade.
			if (_unit.GetWorker().CurrentWorkingRoom == null ||
			    !_unit.GetWorker().CurrentWorkingRoom.Room.HasHealSettings ||
			    _unit.GetWorker().CurrentWorkingRoom.GetRoom().IsBuildingFirstGrade())
			{
				return DataHelper.GetCastleHealSettings(Game.Instance.Location.Rooms.GetThroneRoomGrade());
			}
			
			return _unit.GetWorker().CurrentWorkingRoom.Room.HealSettings;
		}

		/// <summary>
		/// Among hospitals above first grade, this picks the highest value per interval: 5 per 10
		/// (0.5) beats 8 per 20 (0.4). With no such hospital it returns null.
		/// </summary>
		private static TimeInterval GetMaxHealSettings()
		{
			TimeInterval maxHealSettings = null;
			foreach (RoomBase room in Game.Instance.Location.Rooms)
			{
				if (room.Room.Type != Room.Types.Type.HOSPITAL || room.IsBuildingFirstGrade())
				{
					continue;
				}

				TimeInterval healSettings = room.Room.HealSettings;
				if (maxHealSettings == null || (float) maxHealSettings.Value / maxHealSettings.Interval < (float) healSettings.Value / healSettings.Interval)
				{
					maxHealSettings = healSettings;
				}
			}

			return maxHealSettings;
		}

		public void Load(UnitEntry entry)
		{
			_lastHealingTime = entry.LastHealTimeStamp;
		}

		public void ResetHealTime()
		{
			_lastHealingTime = GameTime.ServerTime;
		}
	}
}
