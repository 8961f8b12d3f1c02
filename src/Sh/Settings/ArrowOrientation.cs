/*
 * Direction an arrow points: down, up, left or right.
 */
namespace Sh.Settings
{
    public enum ArrowOrientation
    {
        DOWN = 1,
        UP = 2,
        LEFT = 3,
        RIGHT = 4,
    }
}
