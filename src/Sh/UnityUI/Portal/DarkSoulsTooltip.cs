namespace Sh.UnityUI.Portal
{
    /// <summary>
    /// Explains the dark souls a portal level's reward window holds; its text is in the prefab.
    /// </summary>
    public class DarkSoulsTooltip : BaseTooltip
    {
    }
}
