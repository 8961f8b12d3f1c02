namespace Sh.UnityUI
{
    /// <summary>
    /// Explains castle customization; its texts are on the prefab.
    /// </summary>
    public class CustomizeCastleInfoDialog : BaseDialog
    {
    }
}
