/*
 * Shop corner of the tourney window: shows an NPC icon, the player's tourney badge count and
 * open/close shop buttons, and opens a resource tooltip for badges. Awake hides the icon until
 * RawIconLoader reports it loaded, shows the badge count, and subscribes to resource changes of
 * the current location; OnDestroy unsubscribes only if a location still exists. The open, close
 * and icon-loaded callbacks come from Init; only the icon-loaded one may be null.
 */
using Sh.ResourceLoading.Icons;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Tooltips;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Tourney
{
    public class TourneyDialogShopBlock : MonoBehaviour
    {
        [SerializeField]
        private Image _npcImage;

        [SerializeField]
        private GameObject _openShopButton;

        [SerializeField]
        private GameObject _closeShopButton;

        [SerializeField]
        private Text _tourneyCurrencyText;

        [SerializeField]
        private RectTransform _badgesIcon;

        protected void Awake()
        {
            _npcImage.gameObject.SetActive(false);
            RefreshCurrency();
            RawIconLoader.Load(_npcImage, "DonaldSmall", OnNpcIconLoaded);
            // Any resource change redraws the badge count, whatever its type.
            Game.Instance.Location.OurResources.OnResourceChanged += OnResourcesChanged;
        }

        private System.Action _openShopCallback;
        private System.Action _closeShopCallback;
        /// <summary>
        /// May be null; OnNpcIconLoaded checks it. It is set in Init, so an icon that finishes
        /// loading before Init does not reach it.
        /// </summary>
        System.Action _onNpcIconLoadedCallback;

        public void Init(System.Action openShopCallback,System.Action closeShopCallback,System.Action onNpcIconLoadedCallback)
        {
            _openShopCallback = openShopCallback;
            _closeShopCallback = closeShopCallback;
            _onNpcIconLoadedCallback = onNpcIconLoadedCallback;
        }

        protected void OnDestroy()
        {
            if (Game.LocationExists())
            {
                Game.Instance.Location.OurResources.OnResourceChanged -= OnResourcesChanged;
            }
        }

        private void OnResourcesChanged(ResourceType resourceType)
        {
            RefreshCurrency();
        }

        /// <summary>
        /// Without a location an error is logged and the count shows "?".
        /// </summary>
        private void RefreshCurrency()
        {
            if (Game.LocationExists() == false)
            {
                Sh.Utils.Log.Logger.Error("TourneyDialogShopBlock.RefreshCurrency no location");
                _tourneyCurrencyText.text = "?";
                return;
            }

            _tourneyCurrencyText.text = StringUtils.FormatInt(Game.Instance.Location.OurResources.Current[ResourceType.TOURNEY_BADGE]);
        }

        /// <summary>
        /// The image is shown only once the sprite exists, with its aspect kept.
        /// </summary>
        private void OnNpcIconLoaded()
        {
            _npcImage.preserveAspect = true;
            _npcImage.gameObject.SetActive(true);

            if (_onNpcIconLoadedCallback != null)
            {
                _onNpcIconLoadedCallback();
            }
        }

        /// <summary>
        /// Shows exactly one of the two buttons, the close button while the shop page is the
        /// current or next page.
        /// </summary>
        public void SetShopOpened(bool value)
        {
            _openShopButton.SetActive(!value);
            _closeShopButton.SetActive(value);
        }

        public void OnOpenShopClick()
        {
            _openShopCallback();
        }

        public void OnCloseShopClick()
        {
            _closeShopCallback();
        }

        /// <summary>
        /// The tooltip is placed at the badge icon and set for the tourney badge resource.
        /// </summary>
        public void OnTourneyBadgesClick()
        {
            var resourceTooltip = Main.Instance.GuiManager.ShowTooltip<ResourceTooltip>(GetComponentInParent<GuiBase>(), _badgesIcon.position);
            resourceTooltip.Init(ResourceType.TOURNEY_BADGE);
        }
    }
}
