/*
 * Four blur modes that combine forced or not with canvas or no canvas.
 */
namespace Sh.UnityUI
{
    public enum BlurSettings
    {
        Default,
        NoCanvas,
        Forced,
        ForcedNoCanvas,
    }
}
