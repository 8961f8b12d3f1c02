/*
 * Small 3D vector helpers: random points in a box, distance from a point to a line, and two tests
 * for whether a point is on a segment. The distance and aligned-segment checks use cross and dot
 * products and avoid square roots. IsPointOnSegment compares coordinates only.
 */
using System;
using UnityEngine;

namespace Sh
{
    public static class VectorUtils
    {
        public static Vector3 RandomRange(Vector3 min, Vector3 max)
        {
            // Each axis is drawn on its own, so the point lies in the box spanned by min and max.
            return new Vector3(UnityEngine.Random.Range(min.x, max.x), UnityEngine.Random.Range(min.y, max.y),
                UnityEngine.Random.Range(min.z, max.z));
        }

        public static float DistanceToLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd)
        {
            // The cross product's length equals the perpendicular distance times |lineEnd -
            // lineStart|.
            return Vector3.Cross(lineEnd - lineStart, point - lineStart).magnitude;
        }

        /// <summary>
        /// Дистанция квадратичная, так как быстрее (не нужно использовать извлечение корня).
        /// Источник:  http://forum.unity3d.com/threads/point-distance-to-line-segment.64496/
        /// </summary>
        public static float DistanceToLineSquared(Vector3 p, Vector3 lineA, Vector3 lineB)
        {
            // |AP × AB|² / |AB|² is the squared distance to the infinite line through A and B. For
            // P=(0,1,0), A=0 and B=(2,0,0), this gives 4 / 4 = 1. When A and B coincide, it falls
            // back to the squared distance to A.
            var lineSquaredDist = Vector3.SqrMagnitude(lineB - lineA);
            return Mathf.Abs(lineSquaredDist) < float.Epsilon // зануление делителя
                ? Vector3.SqrMagnitude(p - lineA)
                : Vector3.Cross(p - lineA, lineB - lineA).sqrMagnitude / lineSquaredDist;
        }
        
        /// <summary>
        /// Проверяет, лежит ли точка P на отрезке [A; B], при условии, что векторы "точка P - отрезок [A; B]" и отрезок [A; B] находятся на одной линии.
        /// </summary>
        public static bool IsSegmentContainsPointAligned(Vector3 p, Vector3 segmentA, Vector3 segmentB)
        {
            // For a collinear P, the dot product of AP and AB runs from 0 at A to |AB|² at B. With
            // A=0 and B=(4,0,0), P=(2,0,0) gives 8 ≤ 16 (true) and P=(5,0,0) gives 20 (false).
            var segmentDot = Vector3.Dot(p - segmentA, segmentB - segmentA);

            return segmentDot >= 0
                   && segmentDot <= Vector3.SqrMagnitude(segmentB - segmentA);
        }

        public static bool IsPointOnSegment(Vector3 point , Vector3 segmentStart, Vector3 segmentEnd)
        {
            float xMin, xMax, yMin, yMax, zMin, zMax;
            
            if (segmentStart.x < segmentEnd.x)
            {
                xMin = segmentStart.x;
                xMax = segmentEnd.x;
            }
            else
            {
                xMin = segmentEnd.x;
                xMax = segmentStart.x;
            }

            if (segmentStart.y < segmentEnd.y)
            {
                yMin = segmentStart.y;
                yMax = segmentEnd.y;
            }
            else
            {
                yMin = segmentEnd.y;
                yMax = segmentStart.y;
            }

            if (segmentStart.z < segmentEnd.z)
            {
                zMin = segmentStart.z;
                zMax = segmentEnd.z;
            }
            else
            {
                zMin = segmentEnd.z;
                zMax = segmentStart.z;
            }

            // This is an inclusive axis-aligned box test, and collinearity is not checked. For the
            // segment (0,0,0)-(2,2,0), the point (2,0,0) passes.
            return (xMin <= point.x) && (point.x <= xMax) 
                   && (yMin <= point.y) && (point.y <= yMax) 
                   && (zMin <= point.z) && (point.z <= zMax);
        }
    }
}
