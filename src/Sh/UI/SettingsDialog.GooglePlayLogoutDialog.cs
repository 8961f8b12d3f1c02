/*
 * Dialog that, on its exit button, runs the logout callback given to Init, if any, and then hides
 * itself.
 */
using System;
using Sh.UnityUI;

namespace Sh.UI
{
    public class GooglePlayLogoutDialog : BaseDialog
    {
        private Action _logout;

        public void Init(Action logout)
        {
            _logout = logout;
        }

        public void OnExitButtonClick()
        {
            if (_logout != null)
                _logout();

            Hide();
        }
    }
}
