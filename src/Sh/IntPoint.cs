namespace Sh
{
    /// <summary>
    /// A point (or size) on the integer grid of the location's cells.
    /// </summary>
    public struct IntPoint
    {
        public int x;
        public int y;

        public IntPoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public static IntPoint operator +(IntPoint a, IntPoint b)
        {
            return new IntPoint(a.x + b.x, a.y + b.y);
        }
    }
}
