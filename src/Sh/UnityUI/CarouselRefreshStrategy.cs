/*
 * Carousel refresh choices: scroll to either end, or keep a remembered rect index or data index.
 */
namespace Sh.UnityUI
{
    public enum CarouselRefreshStrategy
    {
        ScrollToBegin,
        ScrollToEnd,
        RememberRectIndex,
        RememberDataIndex,
    }
}
