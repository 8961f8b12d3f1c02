/*
 * Draws a path as a world-space line that runs from white at its first point to red at its last
 * and widens from 0.1 to 0.3, with one vertex per point. The new GameObject is returned to the
 * caller and is not destroyed here.
 */
using UnityEngine;

namespace Sh.Waypoints
{
	public static class PathRenderer
	{
		public static GameObject Render(Path path)
		{
			var pointsGameObject = new GameObject("Path");
			var render = pointsGameObject.AddComponent<LineRenderer>();
			render.useWorldSpace = true;
			render.startColor = Color.white;
			render.endColor = Color.red;
			render.startWidth = 0.1f;
			render.endWidth = 0.3f;

			render.positionCount = path.points.Length;
			for (var i = 0; i < path.points.Length; i++)
			{
				render.SetPosition(i, path.points[i].position);
			}
			return pointsGameObject;
		}
	}
}
