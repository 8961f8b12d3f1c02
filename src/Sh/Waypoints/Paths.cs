/*
 * Holds the set of paths for one room and answers route queries over them. Deserialize reads a
 * one-byte path count and then each Path in turn. GetClosestPathAndIndex finds the path and point
 * nearest to a position. GetPathBetweenPoints builds a route between two points by finding, by
 * reference, the paths that contain them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Sh.Waypoints;
using UnityEngine;

namespace Sh.Waypoints
{
    public class Paths : IEnumerable<Path>
    {
        public Path[] paths;

        public Path this[int index] => paths[index];

        public IEnumerator<Path> GetEnumerator()
        {
            return ((IEnumerable<Path>) paths).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns zero until Deserialize has run.
        /// </summary>
        public int Count => paths == null ? 0 : paths.Length;

        public void Deserialize(BinaryReader sw)
        {
            // The count is one byte, so a room holds at most 255 paths.
            var numOfPaths = sw.ReadByte();
            paths = new Path[numOfPaths];
            for (int i = 0; i < numOfPaths; ++i)
            {
                paths[i] = new Path();
                paths[i].Deserialize(sw);
            }
        }

        /// <summary>
        /// Returns the path with the segment nearest to point, plus the index of whichever end of
        /// that segment is closer to point. A position on a path's last point returns that path and
        /// index at once. With no segments, the result is a null path and index 0.
        /// </summary>
        public KeyValuePair<Path, int> GetClosestPathAndIndex(Vector3 point)
        {
            Path result = null;
            float distance = 0;
            int indexInSubpath = 0;
            foreach (var path in paths)
            {
                if (Vector3.SqrMagnitude(point - path.points[path.points.Length - 1].position) <= float.Epsilon)
                    return new KeyValuePair<Path, int>(path, path.points.Length-1);

                for (var j = 0; j < path.points.Length - 1; j++)
                {
                    var newDistance = VectorUtils.DistanceToLineSquared(point, path.points[j].position, path.points[j + 1].position);
                    // A strictly smaller distance wins, and the first segment checked fills the
                    // empty result.
                    if (result == null || distance > newDistance)
                    {
                        result = path;
                        distance = newDistance;
                        // A point closer to points[j] than to points[j+1] gives j; equal distances
                        // give j+1.
                        indexInSubpath = Vector3.SqrMagnitude(point - path.points[j].position) <
                                         Vector3.SqrMagnitude(point - path.points[j + 1].position)
                            ? j
                            : j + 1;
                    }
                    else if (newDistance <= float.Epsilon &&
                             VectorUtils.IsSegmentContainsPointAligned(point, path.points[j].position,
                                 path.points[j + 1].position))
                    {
                        result = path;
                        distance = newDistance;
                        indexInSubpath = Vector3.SqrMagnitude(point - path.points[j].position) <
                                         Vector3.SqrMagnitude(point - path.points[j + 1].position)
                            ? j
                            : j + 1;
                    }
                }
            }
            return new KeyValuePair<Path, int>(result, indexInSubpath);
        }

        /// <summary>
        /// Moves the given path's points in place, like Path.Shift.
        /// </summary>
        public void ShiftPath(Path path, Vector3 vec)
        {
            foreach (var point in path)
            {
                point.position += vec;
            }
        }
        public Path GetPathBetweenPoints(Point from, Point to)
        {
            // Both points must be found by reference in some path; otherwise the result is null.
            var pathFrom = Array.Find(paths, item => item.Contains(from));
            var pathTo = Array.Find(paths, item => item.Contains(to));

            if (pathFrom == null || pathTo == null)
            {
                return null;
            }

            var indexOnPathFrom = Array.FindIndex(pathFrom.points, item => ReferenceEquals(item, from));
            var indexOnPathTo = Array.FindIndex(pathTo.points, item => ReferenceEquals(item, to));
            
            var intersectPath = new Path();
            var currentIndex = 0;
            // On a single path the result has |from - to| points. From 1 to 4 gives points 1, 2,
            // 3; from 4 to 1 gives 3, 2, 1.
            if (ReferenceEquals(pathFrom, pathTo))
            {
                intersectPath.points = new Point[Math.Abs(indexOnPathFrom - indexOnPathTo)];
                if (indexOnPathFrom > indexOnPathTo)
                {
                    for (var i = indexOnPathFrom - 1; i >= indexOnPathTo; i--)
                    {
                        intersectPath.points[currentIndex] = pathFrom.points[i];
                        ++currentIndex;
                    }
                }
                else
                {
                    for (var i = indexOnPathFrom; i < indexOnPathTo; i++)
                    {
                        intersectPath.points[currentIndex] = pathFrom.points[i];
                        ++currentIndex;
                    }
                }
            }
            else
            {
                // Across two paths, the route walks the first path back to its index 0 and then
                // the second from index 0 up to and including to. For example, from 3 and to 2
                // give points 2, 1, 0 of the first and 0, 1, 2 of the second, six points in total.
                intersectPath.points = new Point[indexOnPathFrom + indexOnPathTo + 1];
                for (var i = indexOnPathFrom - 1; i >= 0; i--)
                {
                    intersectPath.points[currentIndex] = pathFrom.points[i];
                    ++currentIndex;
                }

                for (var i = 0; i <= indexOnPathTo; i++)
                {
                    intersectPath.points[currentIndex] = pathTo.points[i];
                    ++currentIndex;
                }
            }
            return intersectPath;
        }
    }
}
