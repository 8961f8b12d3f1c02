namespace Sh.UnityUI.Dialogs.Gemstones.Carousel
{
    /// <summary>
    /// Vertical carousel of gem rows for the gemstones room panels.
    /// </summary>
    public class GemCarousel : BaseCarousel<GemCarouselRowData, GemCarouselRow>
    {
    }
}
