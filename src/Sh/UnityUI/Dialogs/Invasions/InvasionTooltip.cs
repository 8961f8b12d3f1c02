namespace Sh.UnityUI.Dialogs.Invasions
{
    /// <summary>
    /// Explains invasions on the battle map; its text is in the prefab.
    /// </summary>
    public class InvasionTooltip : BaseTooltip
    {
    }
}
