namespace Sh.UnityUI.Portal
{
    /// <summary>
    /// Explains the portal event; its text is in the prefab.
    /// </summary>
    public class PortalInfoTooltip : BaseTooltip
    {
    }
}
