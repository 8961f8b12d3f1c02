/*
 * Fills the clan war chest panel with a header, a subheader naming the chest and a description. It
 * loads the image behind a throbber and shows either the distribute button or the distributed
 * text, depending on the live distribution state. The button opens the clan wars main UI.
 */
using Sh.Clans.ClanResource;
using Sh.ResourceLoading.Icons;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.News.CustomNews
{
    public class ClanWarChestNewsMessageContent : CustomNewsMessageContent<ClanWarChestNewsMessage>
    {
        [SerializeField]
        private Text _headerText;

        [SerializeField]
        private Text _subHeaderText;

        [SerializeField]
        private Text _description;

        [SerializeField]
        private Image _headerImage;

        [SerializeField]
        private GameObject _imageThrobber;

        [SerializeField]
        private GameObject _distributeRewardsButton;

        [SerializeField]
        private GameObject _rewardsDistributedText;

        private RawIconLoader _iconLoader;

        protected override void RefreshContent()
        {
            gameObject.SetActive(true);
            _headerText.text = Message.LocalizedHeader;
            _subHeaderText.text = Message.LocalizedSubHeader;
            _description.text = Message.LocalizedText;

            _imageThrobber.SetActive(true);
            _headerImage.gameObject.SetActive(false);
            GetIconLoader().Load(_headerImage, OnHeaderImageLoaded, Message.Image);

            // The state is queried twice, so exactly one of the two is visible as long as it does
            // not change between the calls.
            _distributeRewardsButton.gameObject.SetActive(!Message.AllRewardsWasDistributed());
            _rewardsDistributedText.SetActive(Message.AllRewardsWasDistributed());
        }

        public void OnButtonClick()
        {
            Main.Instance.Session.ClanManager.ClanWars.TryOpenMainUi(true);
        }

        private void OnHeaderImageLoaded()
        {
            _imageThrobber.SetActive(false);
            _headerImage.gameObject.SetActive(true);
            _headerImage.preserveAspect = true;
        }

        private RawIconLoader GetIconLoader()
        {
            // The loader is added lazily on first use and reused afterwards.
            return _iconLoader ? _iconLoader : (_iconLoader = gameObject.AddComponent<RawIconLoader>());
        }
    }
}
