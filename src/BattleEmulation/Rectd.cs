namespace BattleEmulation
{
    /// <summary>
    /// Double-precision axis-aligned rectangle given by its minimum corner and size.
    /// </summary>
    public struct Rectd
    {
        public double x;
        public double y;
        public double width;
        public double height;

        public Rectd(double x, double y, double width, double height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public double xMax { get { return x + width; } }
        public double yMax { get { return y + height; } }
        public Vector2d center { get { return new Vector2d(x + width / 2, y + height / 2); } }

        /// <summary>
        /// Edges at the minimum corner are inside, those at the maximum corner outside.
        /// </summary>
        public bool Contains(Vector2d point)
        {
            return point.x >= x && point.x < xMax && point.y >= y && point.y < yMax;
        }
    }
}
