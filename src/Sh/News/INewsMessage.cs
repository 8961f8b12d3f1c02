using System.Collections.Generic;
using JetBrains.Annotations;
using Sh.Settings;
using Sh.UnityUI;

namespace Sh.News
{
    /// <summary>
    /// A news message with header, text, rewards and read, claim and expiry state.
    /// </summary>
    public interface INewsMessage
    {
        /// <summary>
        /// Time the message was received.
        /// </summary>
        int ReceptionTime { get; }

        /// <summary>
        /// Header, text and rewards are marked never null; an empty reward list means no rewards.
        /// </summary>
        [NotNull]
        string LocalizedHeader { get; }

        [NotNull]
        string LocalizedText { get; }

        [NotNull]
        IList<Reward> Rewards { get; }

        /// <summary>
        /// Set once CollectRewards has claimed the rewards.
        /// </summary>
        bool RewardWasClaimed { get; }

        string Image { get; }

        bool WasRead { get; }

        /// <summary>
        /// Only messages with this set can expire; GetLeftTimeToExpire gives the time left.
        /// </summary>
        bool CanExpireByTime { get; }
        
        string NpcImage { get; }

        /// <summary>
        /// По хорошему эта картинка должна быть в сервере кэше, но т.к. сейчас там не все картинки,
        /// за нами закреплён определённый путь для данных картинок. Преобразуется точно так же, как и Image
        /// </summary>
        string MessageBackPicture { get;}

        /// <summary>
        /// Marks messages that hold something of value, such as rewards.
        /// </summary>
        bool IsValuable();

        bool IsExpired();

        /// <summary>
        /// Each Has check is meant to guard the matching Open call.
        /// </summary>
        bool HasFacebookLink();

        void OpenFacebook();

        bool HasVkLink();

        void OpenVk();

        int GetLeftTimeToExpire();

        void SetWasRead();

        void CollectRewards();

        /// <summary>
        /// Trigger that raises a notification for this message.
        /// </summary>
        INotificationMessageTrigger GetNotificationMessageTrigger();

        /// <summary>
        /// Возвращает <code>true</code> когда сообщение должно быть отображено в новостях акции.
        /// </summary>
        bool ShouldBeDisplayedInAdvancedContent();

        /// <summary>
        /// Hooks called when the message is removed from or shown in the news list.
        /// </summary>
        void OnRemove();

        void OnShow();
    }
}
