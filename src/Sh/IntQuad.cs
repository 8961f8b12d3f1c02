namespace Sh
{
    /// <summary>
    /// A rectangle of grid cells: its lower-left cell and its size in cells. A class, so that a
    /// quad taken from a list and widened is widened in the list.
    /// </summary>
    public class IntQuad
    {
        public IntPoint position;
        public IntPoint size;

        public IntQuad(int x, int y, int width, int height)
        {
            position = new IntPoint(x, y);
            size = new IntPoint(width, height);
        }
    }
}
