namespace Sh.UnityUI.Dialogs.Gemstones
{
    /// <summary>
    /// Explains extracting a gemstone from an item; its texts are on the prefab.
    /// </summary>
    public class ExtractGemstoneDialog : BaseDialog
    {
    }
}
