using UnityEngine;

namespace Sh.Extensions
{
    public static class VectorExtensions
    {
        /// <summary>
        /// The same vector with x replaced.
        /// </summary>
        public static Vector2 WhereX(this Vector2 vector, float x)
        {
            return new Vector2(x, vector.y);
        }
    }
}
