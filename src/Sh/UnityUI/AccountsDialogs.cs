namespace Sh.UnityUI
{
    // The account dialogs that the prefab map names besides AccountsDialogLinkage; no code opens
    // them or hands them data.
    public class AccountsDialogConfirm : BaseDialog
    {
    }

    public class AccountsDialogConfirmLink : BaseDialog
    {
    }

    public class AccountsDialogConfirmWithWarning : BaseDialog
    {
    }

    public class AccountsDialogSelect : BaseDialog
    {
    }
}
