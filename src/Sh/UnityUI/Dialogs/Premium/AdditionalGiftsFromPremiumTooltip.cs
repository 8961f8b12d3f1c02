namespace Sh.UnityUI.Dialogs.Premium
{
    /// <summary>
    /// The hint about the extra gifts a premium account brings; its texts are on the prefab.
    /// </summary>
    public class AdditionalGiftsFromPremiumTooltip : BaseTooltip
    {
    }
}
