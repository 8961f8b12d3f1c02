/*
 * A single waypoint with a position, an optional animation name and a scale. Deserialize reads
 * three floats for the position. It then reads an animation (one-byte length plus ASCII) only when
 * the HAS_ANIMATION bit is set, and a float scale only when HAS_SCALE is set. Path reads the
 * IS_ENDPOINT bit to choose the EndPoint subclass.
 */
using System.IO;
using System.Text;
using UnityEngine;

namespace Sh.Waypoints
{
    public class Point
    {
        public Vector3 position;
        protected string animation;
        /// <summary>
        /// This default stays in place when the data has no HAS_SCALE bit.
        /// </summary>
        public float scale = 0.6f;
        public static byte HAS_ANIMATION = 1;
        public static byte HAS_SCALE = 2;
        public static byte IS_ENDPOINT = 4;

        public Point()
        {
        }

        public Point(Vector3 position)
        {
            this.position = position;
        }

        public virtual Point Clone()
        {
            // A field-by-field copy, so reference fields such as an EndPoint's animation array are
            // shared with the original.
            return (Point) MemberwiseClone();
        }

        public virtual void Deserialize(BinaryReader sw, byte flags)
        {
            position = new Vector3(sw.ReadSingle(), sw.ReadSingle(), sw.ReadSingle());
            if ((flags & HAS_ANIMATION) != 0)
            {
                var animationLength = sw.ReadByte();
                animation = Encoding.ASCII.GetString(sw.ReadBytes(animationLength));
            }

            if ((flags & HAS_SCALE) != 0)
            {
                scale = sw.ReadSingle();
            }
        }

        public virtual string GetAnimation()
        {
            return animation;
        }

        public void SetAnimation(string animation)
        {
            this.animation = animation;
        }
    }
}
