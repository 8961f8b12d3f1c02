/*
 * Direction of a change: none, up or down; the default value 0 is None.
 */
namespace Sh.UnityUI
{
    public enum DifferenceType
    {
        None,
        Up,
        Down
    }
}
