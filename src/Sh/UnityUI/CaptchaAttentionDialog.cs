/*
 * Shows the player's captcha attempt count and remaining debuff time, rebuilding the text on Awake
 * and then whenever the server clock advances.
 */
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class CaptchaAttentionDialog : BaseDialog
    {
        [SerializeField] private Text _messageText;

        private int _lastCheckTime;

        #region internal

        private void Awake()
        {
            RefreshMessageText();
        }

        private void Update()
        {
            // Update runs every frame, but the text is rebuilt only when GameTime.ServerTime has
            // moved past the last value seen.
            if (_lastCheckTime < GameTime.ServerTime)
            {
                _lastCheckTime = GameTime.ServerTime;
                RefreshMessageText();
            }
        }

        private void RefreshMessageText()
        {
            var attempsCount = DataHelper.CaptchaData.AttemptsCount;
            // Seconds left on the debuff, clamped to zero once it has expired.
            var timeExpire = Main.Instance.Session.Captcha.DebuffExpireTime();

            _messageText.text = Localization.Get(
                "LID.Captcha.NewDebuf.Description",
                attempsCount,
                DateUtils.FormatSeconds(timeExpire, 2));
        }
        #endregion
    }
}
