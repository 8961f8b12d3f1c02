/*
 * Redraws a voting item from the session's vote state each time it is shown or voted on.
 * RefreshContent rebuilds the variant buttons from the voting's settings. A click records the
 * variant's number in the session's vote controller and redraws, so the buttons become disabled
 * and all but the chosen one are desaturated.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.News.CustomNews
{
    /// <summary>
    /// Shows a voting: its text and one button per variant; a vote is sent once, and the chosen
    /// variant stays marked.
    /// </summary>
    public class VotingNewsMessageContent : CustomNewsMessageContent<VotingNewsMessage>
    {
        [SerializeField] private Text _headerText;
        [SerializeField] private Text _description;
        [SerializeField] private RectTransform _variantsContainer;
        [SerializeField] private Button _variantPrefab;
        [SerializeField] private GameObject _votedLabel;

        protected override void RefreshContent()
        {
            gameObject.SetActive(true);
            _headerText.text = Message.LocalizedHeader;
            _description.text = Message.LocalizedText;

            var vote = Main.Instance.Session.Vote;
            bool voted = vote.IsAlreadyVoting(Message.VotingId);
            _votedLabel.SetActive(voted);
            // Old buttons are destroyed first so that a redraw after voting does not add a second
            // set.
            Sh.UI.UIUtils.DestroyChildren(_variantsContainer);
            var data = Message.GetVotingData();
            // Missing voting settings give zero buttons; only the texts and the voted label are
            // shown.
            int count = data != null ? data.GetVoteVariantList().Count : 0;
            for (int i = 0; i < count; i++)
            {
                // Results count from 1: 0 is "no vote".
                int result = i + 1;
                var button = Instantiate(_variantPrefab, _variantsContainer, false);
                button.gameObject.SetActive(true);
                button.GetComponentInChildren<Text>().text = StringUtils.FormatInt(result);
                button.interactable = !voted;
                // Example: after voting 2 of three, buttons 1 and 3 are desaturated and 2 keeps
                // its colour; before voting, none are.
                Desaturation.SetEnabled(button.gameObject, voted && vote.GetVoteResult(Message.VotingId) != result);
                button.onClick.AddListener(() => OnVariantClick(result));
            }
        }

        private void OnVariantClick(int result)
        {
            if (Main.Instance.Session.Vote.IsAlreadyVoting(Message.VotingId))
            {
                return;
            }

            Main.Instance.Session.Vote.SetVoteResult(Message.VotingId, result);
            RefreshContent();
        }
    }
}
