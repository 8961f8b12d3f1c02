using System;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// A platform account was linked to the player's game: it joins the linked accounts and is
    /// announced.
    /// </summary>
    public static class LinkGameCommand
    {
        public static event Action<AccountData> OnAccountSuccessfullyLinked;

        public static void Process(BaseResponse baseResponse)
        {
            AccountData account = baseResponse.GetExtension(LinkGameResponse.Cmd).Account;
            AccountsManager.Instance.AddLinkedAccount(account);
            if (OnAccountSuccessfullyLinked != null)
            {
                OnAccountSuccessfullyLinked(account);
            }
        }
    }
}
