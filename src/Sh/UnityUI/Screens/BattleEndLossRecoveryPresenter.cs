namespace Sh.UnityUI.Screens
{
    /// <summary>
    /// Puts the loss recovery block on the battle end screen.
    /// </summary>
    public class BattleEndLossRecoveryPresenter
    {
        public void Show(BattleEndLossRecoveryContent content)
        {
            content.gameObject.SetActive(true);
        }
    }
}
