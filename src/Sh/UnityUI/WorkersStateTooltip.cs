namespace Sh.UnityUI
{
    /// <summary>
    /// The tooltip of the builders' counter; its text is laid out in its prefab.
    /// </summary>
    public class WorkersStateTooltip : BaseTooltip
    {
    }
}
