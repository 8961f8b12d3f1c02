namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// Asks a player without a name for one; opened when our location loads outside the main
    /// tutorial, and a running tutorial waits while it is open.
    /// </summary>
    public class EnterCharacterNameDialog : BaseDialog
    {
    }
}
