using Sh.ServerInteraction;

namespace Sh.UnityUI.Dialogs.ShareToChat
{
    /// <summary>
    /// Which chats a share may go to.
    /// </summary>
    public enum ShareToChatDialogButtons
    {
        All,
        OnlyToClan
    }

    /// <summary>
    /// One kind of share (replay, item, resource...): the dialog's texts, the chats offered, the
    /// send, and the cooldown that limits it.
    /// </summary>
    public interface IShareToChatDialogController
    {
        void OnShare(ChatType chatType, string message);

        string GetLocalizedTitle();

        string GetLocalizedDescription();

        ShareToChatDialogButtons GetButtonsType();

        IShareToChatCooldownController CreateCooldown();
    }

    /// <summary>
    /// Whether a share to a chat must wait, what to tell the player then, and the record of a
    /// share made.
    /// </summary>
    public interface IShareToChatCooldownController
    {
        bool UnderCooldown(ChatType chatType);

        void OnShareNotAvailable(ChatType chatType);

        void SaveCooldownTime(ChatType chatType);
    }
}
