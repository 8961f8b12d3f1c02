namespace Sh.UnityUI
{
    /// <summary>
    /// A hint whose text may hold inline icons; the prefab map names it, no code opens it.
    /// </summary>
    public class TextWithIconTooltip : BaseTooltip
    {
    }
}
