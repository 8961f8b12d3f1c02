using System.Linq;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The accounts this game is linked to (each by its alias, else its nick or id); the link
    /// button signs in with the platform account, which links it, and the list follows each
    /// successful link.
    /// </summary>
    public class AccountsDialogLinkage : BaseDialog
    {
        [SerializeField] private Text _accounts;

        protected override void Show()
        {
            base.Show();
            LinkGameCommand.OnAccountSuccessfullyLinked += OnAccountSuccessfullyLinked;
            Refresh();
        }

        protected void OnDestroy()
        {
            LinkGameCommand.OnAccountSuccessfullyLinked -= OnAccountSuccessfullyLinked;
        }

        public void OnLinkClick()
        {
            AuthorizationWrapper.Authenticate(AuthorizationReason.UserAction);
        }

        private void OnAccountSuccessfullyLinked(AccountData accountData)
        {
            Refresh();
        }

        private void Refresh()
        {
            _accounts.text = string.Join("\n", AccountsManager.Instance.LinkedAccounts.Select(GetAccountText).ToArray());
        }

        private static string GetAccountText(AccountData account)
        {
            string alias = AccountsManager.Instance.GetAlias(account.Identifier);
            string name = !string.IsNullOrEmpty(alias) ? alias : account.HasNick ? account.Nick : account.Identifier;
            return account.Type + ": " + name;
        }
    }
}
