/*
 * Picks which unit a screen touch refers to. FindAndSortUnitsNear projects each unit's skeleton
 * follower to screen space, keeps units within a touch radius or within their scaled on-screen
 * height, drops fighting units and sorts the rest by distance. FindCycled then prefers the nearest
 * candidate not in _lastSelectedUnits, falling back to the most recently added entry of that list
 * that is still a candidate. The unit list is the caller's list, stored by reference, so Remove
 * changes it for both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.LocationState;
using UnityEngine;

namespace Sh.Units
{
    public class UnitsSelection
    {
        /// <summary>
        /// World-space height above the follower used to measure how tall a unit appears on screen.
        /// </summary>
        private const float UnitsHalfLogicSize = 0.9f;
        private const float UnitScreenSizeAdjust = 1.2f;

        private readonly List<Unit> _units;
        private readonly LinkedList<Unit> _lastSelectedUnits;
        private readonly float _minTouchDistance;

        internal UnitsSelection(List<Unit> units)
        {
            _units = units;
            _lastSelectedUnits = new LinkedList<Unit>();
            // The minimum touch radius is multiplied by the screen DPI, so it covers the same
            // physical distance on every screen density.
            _minTouchDistance = 0.098425195f * ScreenUtils.DPI;
        }

        public bool HasSelected()
        {
            // Selection is read from each unit's renderer; an empty list gives false.
            return _units.Any(unit => unit.VisualController.Selected);
        }

        public void Remove(Unit unit)
        {
            _units.Remove(unit);

            // If the removed unit is the one being dragged, the location returns to its default
            // state so the drag state does not keep a unit that is no longer listed.
            if (Game.Instance.Location.GetState() is MainStateDragUnit && ((MainStateDragUnit)Game.Instance.Location.GetState()).Unit == unit)
                Game.Instance.Location.SetState(MainStateDefault.Instance);
        }

        public Unit FindCycled(Vector2 screenPosition)
        {
            var units = FindAndSortUnitsNear(screenPosition);
            if (units.Count == 0)
                return null;

            // Example: candidates A (nearest) and B, with A in the last-selected list and B not: B
            // is returned, so repeated taps move past units chosen before.
            foreach (var unit in units)
            {
                if (!_lastSelectedUnits.Contains(unit))
                {
                    return unit;
                }
            }

            // When every candidate was chosen before, the list is walked from its last node
            // backwards, returning the most recently added one that is still near.
            for (var node = _lastSelectedUnits.Last; node != null; node = node.Previous)
            {
                if (units.Contains(node.Value))
                {
                    return node.Value;
                }
            }

            return null;
        }

        private struct UnitWithDistance
        {
            public readonly Unit unit;
            public readonly float distance;

            public UnitWithDistance(Unit unit, float distance)
            {
                this.unit = unit;
                this.distance = distance;
            }
        }

        private List<Unit> FindAndSortUnitsNear(Vector2 screenPosition)
        {
            var unitsWithDistance = new List<UnitWithDistance>();
            foreach (var unit in _units)
            {
                var skeletonFollower = unit.GetSkeletonFollower();
                var screenPos = Game.Instance.MainCamera.WorldToScreenPoint(skeletonFollower.position);
                var delta = screenPosition - new Vector2(screenPos.x, screenPos.y);
                var distance = delta.magnitude;
                
                // During any tutorial the distance is halved, which doubles the reach of both
                // checks below and also changes the ranking values.
                if (Main.Instance != null && Main.Instance.Session.Tutorial != null && Main.Instance.Session.Tutorial.IsUnderAnyTutorial())
                {
                    distance *= 0.5f;
                }

                // Within _minTouchDistance a unit is always kept; farther out it is kept only if
                // the distance is at most 1.2 times its projected height. Example: a unit 50 px
                // tall on screen is kept up to 60 px away.
                if (distance > _minTouchDistance)
                {
                    var camera = Game.Instance.MainCamera;
                    var upPosition = camera.WorldToScreenPoint(new Vector3(skeletonFollower.position.x, skeletonFollower.position.y + UnitsHalfLogicSize, skeletonFollower.position.z));
                    // Projected height is the screen y difference between the follower and a point
                    // UnitsHalfLogicSize above it.
                    var unitScreenSize = Mathf.Abs(upPosition.y - screenPos.y);
                    if (distance > unitScreenSize * UnitScreenSizeAdjust)
                        continue;
                }

                // don't select unit under random event(fighting)
                if (Game.Instance.Location.RandomEventsManager.IsUnitFighting(unit))
                {
                    continue;
                }

                unitsWithDistance.Add(new UnitWithDistance(unit, distance));
            }

            // The comparator returns 1, 0 or -1 instead of a float difference; List.Sort is not
            // stable, so units at equal distance may come in any order.
            unitsWithDistance.Sort((a, b) => a.distance - b.distance > 0 ? 1 : a.distance == b.distance ? 0 : -1);

            var sortedUnits = new List<Unit>();
            for (int i = 0; i < unitsWithDistance.Count; i++)
            {
                sortedUnits.Add(unitsWithDistance[i].unit);
            }

            return sortedUnits;
        }
    }
}
