/*
 * Names the four states a wave point can be in.
 */
namespace Sh.UnityUI.Screens
{
    public enum WavePointState
    {
        Next,
        Current,
        Passed,
        Unavailable,
    }
}
