namespace Sh.UnityUI.Dialogs.Clans
{
    /// <summary>
    /// Tooltip about clan gifts; its prefab holds its text.
    /// </summary>
    public class ClanGiftTooltip : BaseTooltip
    {
    }
}
