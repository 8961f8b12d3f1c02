/*
 * Fills a profile's presents section. GetData picks the presents part out of the profile, and Init
 * adds one icon per received present under the container, shows the empty note only when none were
 * added, and shows the send button as the data says. A send click opens the purchase dialog with
 * the same data.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Presents section: the presents the player received (or a note that there are none), and a
    /// button to send one to another player.
    /// </summary>
    public class ProfilePresentsView : ProfileView<IProfilePresentsData>
    {
        [SerializeField] private RectTransform _presentsContainer;
        [SerializeField] private Image _presentPrefab;
        [SerializeField] private Text _emptyLabel;
        [SerializeField] private GameObject _sendButton;

        protected override IProfilePresentsData GetData(ProfileData data)
        {
            return data.Presents;
        }

        protected override void Init()
        {
            // The count is tallied in the loop, so the presents are walked once; with no presents
            // it stays 0 and the empty label shows.
            int count = 0;
            foreach (var present in Data.GetReceivedPresents())
            {
                // Passing false lays the icon out by the prefab's local values under the
                // container.
                Image icon = Instantiate(_presentPrefab, _presentsContainer, false);
                icon.sprite = Main.Instance.ResourcesManager.Icons.Get(present.GetIconName());
                count++;
            }

            _emptyLabel.gameObject.SetActive(count == 0);
            _emptyLabel.text = Localization.Get(Data.GetEmptyReceivedMessagesLid());
            _sendButton.SetActive(Data.IsSendPresentButtonVisible());
        }

        public void OnSendClicked()
        {
            PresentsPurchasePresenter.ShowDialog(Data);
        }
    }
}
