/*
 * Hosts one travel-map point. Init hands construction of the concrete view to
 * TravelPointConcreteView.Create, and that stored view then supplies the ways and the title
 * transform. CreateWays turns each way into a LineRenderer under the given holder, with one vertex
 * per waypoint. It uses the open material when the view reports the point complete and the closed
 * material otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Screens.BattleMap;
using UnityEngine;

namespace Sh.UI.BattleMap
{
	public class TravelPointView : BaseMapPointView 
	{
		[SerializeField]
		internal TravelPointPveView PvePrefab;

		[SerializeField]
		internal TravelPointPvpView PvpPrefab;

		[SerializeField]
		internal TravelPointFestivalView FestivalViewPrefab;

		[SerializeField]
		private Material _closeWaypoint;

		[SerializeField]
		private Material _openWaypoint;

		[SerializeField]
		private RectTransform _waypointsContainer;

		public void Init(Sh.UnityUI.Screens.BattleMapScreen baseScreen, TravelPoint point, int zoneId, bool underInvasion) {
			this._concreteView = TravelPointConcreteView.Create(this, baseScreen, point, zoneId, underInvasion);
		}

        public IList<LineRenderer> CreateWays(Transform holder)
		{
			// The stored view is cast to reach WaysList and IsComplete, so Init must have run
			// first.
			TravelPointConcreteView concreteView = (TravelPointConcreteView)this._concreteView;
			int count = concreteView.WaysList.Count;
			// With no ways the result is null rather than an empty list, so callers must handle
			// null.
			if (count == 0)
			{
				return null;
			}
            
            // Ways without points yield null and are dropped, so the list can be shorter than
            // WaysList or even empty.
            return concreteView.WaysList.Select(way => CreateWaypoints(holder, way)).Where(v => v != null).ToList();
		}

		private LineRenderer CreateWaypoints(Transform holder, TravelPoint.Types.Way way)
		{
			TravelPointConcreteView concreteView = (TravelPointConcreteView)this._concreteView;
			int count = way.PointsList.Count;
			if (count == 0)
			{
				return null;
			}
			GameObject lineObject = new GameObject("Line");
			LineRenderer lineRenderer = lineObject.AddComponent<LineRenderer>();
		    lineObject.layer = LayerMask.NameToLayer(LayersHelper.Map3d);
            // Local space together with SetParent(holder, false) makes the waypoint coordinates
            // relative to the holder.
            lineRenderer.useWorldSpace = false;
			lineObject.transform.SetParent(holder, false);
			Vector3[] positions = new Vector3[count];
			int index = 0;
			Vector3 previous = Vector3.zero;
			float length = 0f;
			foreach (TravelPoint.Types.Waypoint point in way.PointsList)
			{
				// Length sums only the distances between consecutive waypoints. For example,
				// (0,0,0), (3,4,0), (3,4,2) give 5 + 2 = 7.
				if (index == 0)
				{
					previous = positions[index];
				}
				positions[index] = new Vector3(point.X, point.Y, point.Z);
				if (index > 0)
				{
					length += Vector3.Distance(previous, positions[index]);
				}
				previous = positions[index];
				index++;
			}
			lineRenderer.widthMultiplier = 0.5f;
			if (concreteView.IsComplete())
			{
				lineRenderer.material = this._openWaypoint;
			}
			else
			{
				lineRenderer.material = this._closeWaypoint;
				// The closed texture is tiled by half the path length, so a length of 7 gives a
				// scale of (3.5, 0).
				lineRenderer.material.mainTextureScale = new Vector2(length * 0.5f, 0f);
			}
			lineRenderer.positionCount = positions.Length;
			lineRenderer.SetPositions(positions);
			return lineRenderer;
		}

        public RectTransform GetTitileTransform()
        {
            return this._concreteView.TitleTransform;
        }
	}
}
