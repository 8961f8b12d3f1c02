namespace Sh.UnityUI.Craft
{
    /// <summary>
    /// The hint about a craft's success chance; its texts are on the prefab.
    /// </summary>
    public class CraftSuccessChanceTooltip : BaseTooltip
    {
    }
}
