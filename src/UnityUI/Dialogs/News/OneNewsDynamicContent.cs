/*
 * Picks one view per message and shows it after hiding all views, so switching messages never
 * leaves two views up. The order of checks matters: clan notices and custom news are matched by
 * type before the advanced-content flag is asked, so those kinds use their own view whatever that
 * flag says. The claim action given to Init is kept for the simple view's claim button; the other
 * views receive it directly.
 */
using System;
using System.Linq;
using Scripts.UnityUI.Dialogs.AdminMessages;
using Sh.News;
using Sh.UnityUI.Dialogs.News;
using Sh.UnityUI.Dialogs.News.CustomNews;
using UnityEngine;
using UnityEngine.UI;

namespace UnityUI.Dialogs.News
{
    /// <summary>
    /// Shows the selected message in the view that fits it: clan notices in the clan view, the
    /// client's own news in the view each names, rewards news in the advanced view, and the rest
    /// (admin mail and news) as header, text, rewards and back picture.
    /// </summary>
    public class OneNewsDynamicContent : MonoBehaviour
    {
        [SerializeField] private ClanMessageNewsContent _clanContent;
        [SerializeField] private AdvancedRewardsNewsMessageContent _advancedContent;
        [SerializeField] private GameObject _simpleContent;
        [SerializeField] private Text _header;
        [SerializeField] private NewsParagraphView _paragraph;
        [SerializeField] private NewsItemRewards _rewards;
        [SerializeField] private NewsMessageBackPicture _backPicture;

        private INewsMessage _message;
        private Action<INewsMessage> _claimRewardAction;
        private CustomNewsMessageContent _customContent;

        public void Init(INewsMessage message, Action<INewsMessage> claimRewardAction)
        {
            _message = message;
            _claimRewardAction = claimRewardAction;

            _clanContent.Hide();
            _advancedContent.Hide();
            _simpleContent.SetActive(false);
            // The custom view is looked up again for each message, so the view from the previous
            // message is hidden and forgotten first.
            if (_customContent != null)
            {
                _customContent.Hide();
                _customContent = null;
            }

            if (message is BaseClanNewsMessage)
            {
                _clanContent.Show((BaseClanNewsMessage)message);
            }
            else if (message is CustomNewsMessage)
            {
                // The custom message names the component type of its view. The search includes
                // inactive children, which is why the found view is activated next.
                _customContent = (CustomNewsMessageContent)gameObject.GetComponentInChildren(((CustomNewsMessage)message).GetMessageType(), true);
                _customContent.gameObject.SetActive(true);
                _customContent.Show(message, claimRewardAction);
            }
            else if (message.ShouldBeDisplayedInAdvancedContent())
            {
                _advancedContent.Show(message, claimRewardAction);
            }
            else
            {
                ShowSimpleContent();
            }
        }

        private void ShowSimpleContent()
        {
            _simpleContent.SetActive(true);
            _header.text = _message.LocalizedHeader;
            _paragraph.SetText(_message.LocalizedText);
            // With no rewards the rewards block is hidden, but it is still initialised with the
            // empty list.
            _rewards.gameObject.SetActive(_message.Rewards.Count > 0);
            _rewards.Init(_message.Rewards.ToList());
            _rewards.SetRewardsClaimedState(_message.RewardWasClaimed);
            // When no picture is named, the back picture is left as it was.
            if (!string.IsNullOrEmpty(_message.MessageBackPicture))
            {
                _backPicture.Init(_message.MessageBackPicture);
            }
        }

        public void OnClaimRewardsClick()
        {
            // The claimed state is read again after the action, so the rewards show whatever the
            // action set.
            _claimRewardAction(_message);
            _rewards.SetRewardsClaimedState(_message.RewardWasClaimed);
        }
    }
}
