/*
 * Shows an invasion reward. The character image loads once on Awake and becomes visible when
 * loading completes. Init sets the message and the reward icon.
 */
using Sh.ResourceLoading.Icons;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Invasions
{
    public class InvasionRewardDialog : BaseDialog
    {
        [SerializeField] private Image _characterImage;
        [SerializeField] private Text _messageText;
        [SerializeField] private Image _rewardIcon;
        [SerializeField] private RawIconLoader _iconLoader;

        protected void Awake()
        {
            _iconLoader.Load(_characterImage, () => { _characterImage.gameObject.SetActive(true); }, "Oldman");
        }

        public void Init(int completedCount, Sprite icon, bool finalCompleted)
        {
            // Until the final stage is completed, the message shows the completed count; after
            // that it shows a fixed final text.
            _messageText.text = !finalCompleted
                ? Localization.Get("LID.InvasionReward.Count", completedCount)
                : Localization.Get("LID.InvasionReward.FinalComplete");

            _rewardIcon.sprite = icon;
        }
    }
}
