using System;
using System.Collections.Generic;
using Sh.Rooms;
using Sh.Utils;
using Sh.Waypoints;
using UnityEngine;
using Log = Sh.Utils.Log;

namespace Sh.Units
{
	/// <summary>
	/// Lets a worker wander inside its room. Path points are relative to the room and are offset by
	/// the room position. A delegate state machine walks the first path, then loops: pick a free
	/// end point, walk to it, play a fun animation for its duration, pick again. A free end point
	/// is one that no idler path and no working unit in the room currently ends on. The room's path
	/// reservation for this unit is released in OnRemove.
	/// </summary>
	public class UnitIdlerAi : UnitMovementAI
	{
		private WorkersContainer _workersContainer;
		private Action _onUpdate;

		protected FunAnimationController _funAnimationController;
		private Vector3 _roomPosition;

		private float _waitTimeSec;
		
		public virtual void Init(Unit unit, bool fromLoad)
		{
			Init(unit);
			_funAnimationController = GetComponent<FunAnimationController>();
			_funAnimationController.Init();

			_workersContainer = unit.GetWorker().CurrentWorkingRoom;
			_roomPosition = _workersContainer.transform.position;
			_path = _workersContainer.GetPath(_unit);
			if(_path == null)
			{
				Log.Logger.Warning("Unit cannot find idle path.");
				Destroy(this);
				return;
			}
			
			// A fresh start walks the room path; a load skips the walk by placing the unit at the
			// path's end point.
			if(!fromLoad)
			{
				_onUpdate = GoToEndPoint;
			}
			else
			{
				transform.position = _roomPosition + _path.points[_path.points.Length - 1].position;
				_onUpdate = UpdateFindNextPath;
			}
		}

		public override void OnRemove()
		{
			if(_workersContainer != null && _unit != null)
			{
				_workersContainer.RemoveUnitPath(_unit);
			}
		}

		private void GoToEndPoint()
		{
			if (StepForward())
			{
				return;
			}
			_onUpdate = UpdateFindNextPath;
		}

		private void UpdateWait()
		{
			if (_waitTimeSec <= 0f)
			{
				_onUpdate = UpdateFindNextPath;
				return;
			}
			_waitTimeSec -= Time.deltaTime;
		}

		private void UpdateGo()
		{
			if (!StepForward())
			{
				FunAnimationController.AnimationDataAndDuration animationDataAndDuration = _funAnimationController.GetNextAvailableAnimationDataAndDuration();
				_animation.SetAnimation(animationDataAndDuration.AnimationData);
				_waitTimeSec = animationDataAndDuration.Duration;
				_onUpdate = UpdateWait;
			}
		}

		private void UpdateFindNextPath()
		{
			// Resetting the index makes StepForward begin the new path from its first point.
			_targetPointIndex = 0;
			UpdatePathToNextIdlePoint();
			_onUpdate = UpdateGo;
		}

		protected override Vector3 GetPathPositionAdjust()
		{
			return _roomPosition;
		}

		private void Update()
		{
			_onUpdate();
		}

		private void UpdatePathToNextIdlePoint()
		{
			Paths pathsForRoom = Main.Instance.PathsContainer.GetForRoom(_workersContainer.Room);
			if (pathsForRoom == null)
			{
				Log.Logger.Error("Cannot find paths for room.");
				return;
			}
			
			// Gathers end points that other workers in the container hold, from an idler's current
			// path end or a working unit's EndPoint.
			var allUnitEndPaths = new List<Point>();
			foreach (var worker in _workersContainer)
			{
				UnitIdlerAi idlerAi = worker.GetComponent<UnitIdlerAi>();
				if (idlerAi != null)
				{
					if(idlerAi._path != null)
					{
						allUnitEndPaths.Add(idlerAi._path.points[idlerAi._path.points.Length - 1]);
					}
					
					continue;
				}

				UnitWorkAi workAi = worker.GetComponent<UnitWorkAi>();
				if (workAi != null)
				{
					allUnitEndPaths.Add(workAi.EndPoint);
				}
			}

			var availableUnitEndPaths = new List<Point>();
			foreach (var p in pathsForRoom)
			{
				foreach (var point in p)
				{
					bool isEndPointEmpty = !allUnitEndPaths.Contains(point);
					if (isEndPointEmpty)
					{
						availableUnitEndPaths.Add(point);
					}
				}
			}

			if (availableUnitEndPaths.Count > 0)
			{
				// The new path runs from where the current path ends to a random free point.
				_path = pathsForRoom.GetPathBetweenPoints(_path.points[_path.points.Length - 1],
					availableUnitEndPaths[UnityEngine.Random.Range(0, availableUnitEndPaths.Count)]);
			}
			else
			{
				// With no free point, the idler removes itself.
				Log.Logger.Warning("Unit cannot find idle path.");
				Destroy(this);
			}
		}
	}
}
