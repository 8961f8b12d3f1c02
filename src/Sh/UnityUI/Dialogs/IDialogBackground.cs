/*
 * Dialog background that can be switched on or off.
 */
namespace Sh.UnityUI.Dialogs
{
	public interface IDialogBackground
	{
		void SwitchEnabled(bool value);
	}
}
