/*
 * Carousel of crusade top list rows, with all behavior inherited from BaseCarousel.
 */
namespace Sh.UnityUI.Dialogs.Crusade.Components
{
    public class CrusadePeriodTopCarousel : BaseCarousel<CrusadePeriodTopCarouselItem.ItemData, CrusadePeriodTopCarouselItem>
    {
        
    }
}
