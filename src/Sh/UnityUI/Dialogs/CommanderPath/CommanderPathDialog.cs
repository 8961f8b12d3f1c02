/*
 * A dialog with no members beyond those BaseDialog provides.
 */
namespace Sh.UnityUI.Dialogs.CommanderPath
{
    public class CommanderPathDialog : BaseDialog { }
}
