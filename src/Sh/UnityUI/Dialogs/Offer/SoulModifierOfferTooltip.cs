namespace Sh.UnityUI.Dialogs.Offer
{
    /// <summary>
    /// The hint about an offer's soul modifier; its texts are on the prefab.
    /// </summary>
    public class SoulModifierOfferTooltip : BaseTooltip
    {
    }
}
