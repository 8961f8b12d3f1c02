/*
 * Renders any INewsMessage as a header, an image loaded asynchronously, a description and a row of
 * reward slots. Show stores the message and the claim callback, then Refresh rebuilds the whole
 * panel. A claim click invokes the callback and refreshes, so the claimed state becomes visible:
 * the button is hidden and the slots are faded. Hide resets the scroll to the top for the next
 * Show.
 */
using System;
using Sh.News;
using Sh.ResourceLoading.Icons;
using Sh.Settings;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.News
{
    public class AdvancedRewardsNewsMessageContent : MonoBehaviour
    {
        [SerializeField]
        private Text _headerText;

        [SerializeField]
        private Image _headerImage;

        [SerializeField]
        private GameObject _imageThrobber;

        [SerializeField]
        private Text _description;

        [SerializeField]
        private RectTransform _rewardsContainer;

        [SerializeField]
        private GameObject _claimRewardsBlock;

        [SerializeField]
        private GameObject _rewardsClaimedText;

        [SerializeField]
        private GameObject _claimRewardButton;

        [SerializeField]
        private ScrollRect _scroll;

        [SerializeField]
        private GameObject _fillBackPrefab;

        private INewsMessage _message;
        private RawIconLoader _iconLoader;
        private Action<INewsMessage> _claimRewardAction;

        public void Show(INewsMessage message, Action<INewsMessage> claimRewardAction)
        {
            gameObject.SetActive(true);
            _claimRewardAction = claimRewardAction;
            _message = message;
            // Refresh reads _message and the callback, so both must be assigned first.
            Refresh();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            if (_scroll != null)
                _scroll.verticalNormalizedPosition = 1f;
        }

        private void Refresh()
        {
            _headerText.text = _message.LocalizedHeader;
            // The throbber stays visible until the loader calls OnHeaderImageLoaded.
            _imageThrobber.SetActive(true);
            _headerImage.gameObject.SetActive(false);
            GetIconLoader().Load(_headerImage, OnHeaderImageLoaded, _message.Image);
            _description.text = _message.LocalizedText;
            // With no rewards the whole block is hidden, although the button and claimed text
            // inside are still toggled.
            _claimRewardsBlock.SetActive(_message.Rewards.Count > 0);
            var rewardsWasClaimed = _message.RewardWasClaimed;
            _claimRewardButton.gameObject.SetActive(!rewardsWasClaimed);
            _rewardsClaimedText.SetActive(rewardsWasClaimed);
            // Old children are destroyed before rebuilding, otherwise every refresh would add
            // duplicate slots. The fill-back element is created first so it precedes the slots.
            UIUtils.DestroyChildren(_rewardsContainer);
            var fillBack = Instantiate(_fillBackPrefab, _rewardsContainer, false);
            fillBack.SetActive(true);
            var rewardSlots = RewardSlotGenerator.CreateRewards(_message.Rewards, true);
            foreach (var slot in rewardSlots)
            {
                if (rewardsWasClaimed)
                {
                    // Claimed rewards stay listed but are drawn faded.
                    slot.SetSemiTransparent();
                }
                slot.transform.SetParent(_rewardsContainer, false);
            }
        }

        private void OnHeaderImageLoaded()
        {
            _imageThrobber.SetActive(false);
            _headerImage.gameObject.SetActive(true);
            _headerImage.preserveAspect = true;
        }

        private RawIconLoader GetIconLoader()
        {
            // The loader is added lazily on first use and reused on later refreshes. Unity's bool
            // conversion also treats a destroyed component as missing.
            return _iconLoader ? _iconLoader : (_iconLoader = gameObject.AddComponent<RawIconLoader>());
        }

        public void OnClaimRewardsClick()
        {
            // Refresh runs after the callback and reads RewardWasClaimed again, so the view shows
            // whatever the callback changed.
            _claimRewardAction(_message);
            Refresh();
        }
    }
}
