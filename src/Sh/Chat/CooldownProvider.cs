/*
 * Tracks when a chat may send again, using either a status set by the server or one made locally
 * from the configured cooldown.
 */
using Sh.ServerInteraction;

namespace Sh.Chat
{
    public class CooldownProvider : ICooldownProvider
    {
        /// <summary>
        /// Stays null until the first local or server status arrives, which keeps IsUnderCooldown
        /// false until then.
        /// </summary>
        private MsgCooldownStatus _status;
        private int _cooldown;
        private readonly ChatType _chatType;

        public CooldownProvider(ChatType chatType, int defaultCooldown)
        {
            _cooldown = defaultCooldown;
            _chatType = chatType;
        }

        public int GetEndTime()
        {
            return _status.EndTime;
        }

        /// <summary>
        /// The end time itself still counts as cooling: an EndTime of 1030 blocks at server time
        /// 1030 and frees at 1031.
        /// </summary>
        public bool IsUnderCooldown()
        {
            return _status != null && GetEndTime() >= GameTime.ServerTime;
        }

        /// <summary>
        /// Does nothing while the cooldown is 0 or less.
        /// </summary>
        public void TryCreateLocalReplayCooldownStatus()
        {
            if (_cooldown > 0)
            {
                _status = new MsgCooldownStatus(GameTime.ServerTime + _cooldown, _chatType, _cooldown);
            }
        }

        public void UpdateReplayStatus(MsgCooldownStatus status)
        {
            _status = status;
            _cooldown = _status.ConfigSendCooldown;
        }
    }
}
