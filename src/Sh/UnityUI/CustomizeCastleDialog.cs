namespace Sh.UnityUI
{
    /// <summary>
    /// The castle customization window; closing it drops the changes that were not applied.
    /// </summary>
    public class CustomizeCastleDialog : BaseDialog
    {
        public void Init()
        {
        }

        public override void Hide(bool immediate = false)
        {
            Game.Instance.Location.CustomizeCastleManager.RevertUnsavedChanges();
            base.Hide(immediate);
        }
    }
}
