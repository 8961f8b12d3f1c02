/*
 * An ordered list of waypoints read from the waypoint binary and reshaped by copying, reversing,
 * shifting and appending. Deserialize reads a one-byte point count, then for each point a flags
 * byte that chooses between Point and EndPoint and is passed on to that point's Deserialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Sh.Waypoints
{
	public class Path : IEnumerable<Point>
	{
		public Point[] points;

		public IEnumerator<Point> GetEnumerator()
		{
			return ((IEnumerable<Point>) points).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Deserialize(BinaryReader sw)
		{
			var numOfPoints = sw.ReadByte();
			points = new Point[numOfPoints];
			for (int i = 0; i < numOfPoints; ++i)
			{
				var flags = sw.ReadByte();
				points[i] = (flags & Point.IS_ENDPOINT) == 0 ? new Point() : (Point)new EndPoint();
				points[i].Deserialize(sw, flags);
			}
		}

		/// <summary>
		/// Each point is copied with Point.Clone, so moving the copy's points leaves this path
		/// unchanged.
		/// </summary>
		public Path Clone()
		{
			var path = new Path();
			path.points = new Point[points.Length];
			for (var i = 0; i < points.Length; i++)
			{
				path.points[i] = points[i].Clone();
			}
			return path;
		}

		public Path Reversed()
		{
			// The reversed path shares the same point objects, so shifting one path also moves the
			// other.
			var path = new Path();
			path.points = new Point[points.Length];
			Array.Copy(points, path.points, points.Length);
			Array.Reverse(path.points);
			return path;
		}

		public Path Shift(Vector3 shift)
		{
			// Changes positions in place and returns this path so calls can be chained.
			for (var i = 0; i < points.Length; ++i)
			{
				points[i].position += shift;
			}
			return this;
		}

		public void Add(Point point)
		{
			// The array grows by one element on each call.
			Array.Resize(ref points, points.Length + 1);
			points[points.Length - 1] = point;
		}

		public Path Subpath(int startIndex)
		{
			var result = new Path();
			// Copies the tail from startIndex onward; a five-point path with startIndex 2 yields
			// three cloned points.
			result.points = new Point[points.Length - startIndex];
			for (int i = startIndex; i < points.Length; i++)
			{
				result.points[i - startIndex] = points[i].Clone();
			}
			return result;
		}

		public void Add(Path path)
		{
			// The appended points are the same objects as in the other path, not copies.
			Array.Resize(ref points, points.Length + path.points.Length);
			Array.Copy(path.points, 0, this.points, points.Length - path.points.Length ,path.points.Length);
		}

		public bool Contains(Point point)
		{
			// Matches by reference, so an equal but separate point is not found.
			return Array.Find(points, item => ReferenceEquals(item, point)) != null;
		}
	}
}
