/*
 * Builds a purchase dialog that lists every gem scroll except the common one as a
 * GemScrollPurchaseItem, above a copy of the main screen's diamond bar. Awake fills the labels and
 * items, then calls InitDiamonds, which subscribes OnResourceChangedHandler to the location's
 * resource changes. OnDestroy removes that subscription. Each item receives
 * OnBuyGemScrollComplete, which reports the purchase, raises OnBuyComplete and hides the dialog,
 * and RestoreDialog, which the item passes on to its purchase check. Start runs after Awake, so
 * the description text is already set when Start reads the label's layout.
 */
using System;
using System.Linq;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.Dialogs.Gemstones;
using Sh.UnityUI.ProgressBars;
using UnityEngine;
using UnityEngine.UI;
using RoomType = Sh.Settings.Room.Types.Type;

namespace Sh.UnityUI.Dialogs
{
    public class GemScrollPurchaseDialog : BaseDialog
    {
        [SerializeField]
        private Text _titleLabel;

        [SerializeField]
        private RectTransform _purchaseContent;

        [SerializeField]
        private GemScrollPurchaseItem _purchaseItemPrefab;

        [SerializeField]
        private Text _descriptionLabel;

        [SerializeField]
        private RectTransform _diamondsProgressHolder;

        [SerializeField]
        private GameObject _testPrefab;

        [SerializeField]
        private bool _showCharacterMarkers;

        private ResourceProgressBar _progressBar;

        private const ResourceType PurchaseResourceType = ResourceType.DIAMOND;

        public event Action<ResourceType> OnBuyComplete;

        protected void Awake()
        {
            _titleLabel.text = Localization.Get("LID.GemScrollPurchaseDialog.Title");
            _descriptionLabel.text = Localization.Get("LID.GemScrollPurchaseDialog.Description");

            // Reverse flips the order returned by GetGemScrollsCollection, so the items are laid
            // out from last to first relative to that collection.
            var gemScrolls = ResourceTypeExtensions.GetGemScrollsCollection()
                .Where(r => r != ResourceType.GEM_SCROLL_COMMON)
                .Reverse();

            foreach (var gemScroll in gemScrolls)
            {
                // Passing false keeps the prefab's local layout rather than its world position
                // when it is parented under the content.
                var item = Instantiate(_purchaseItemPrefab, _purchaseContent, false);
                item.Init(gemScroll, OnBuyGemScrollComplete, RestoreDialog);
            }

            InitDiamonds();
            // This runs after the description text is set, because it works on that text with '*';
            // each object handed to the callback is activated.
            UIUtils.ReplaceSymbol(_descriptionLabel, '*', _testPrefab, item => { item.gameObject.SetActive(true); });
        }

        protected void Start()
        {
            if (!_showCharacterMarkers)
                return;
            // These are the layout generator's per-character entries for the text set in Awake;
            // one _testPrefab copy is placed at each character's cursor position.
            var s = _descriptionLabel.cachedTextGeneratorForLayout.characters;
            foreach (var pr in s)
            {
                var x = Instantiate(_testPrefab, _descriptionLabel.rectTransform);
                x.transform.localPosition = pr.cursorPos;
            }
        }

        protected void OnDestroy()
        {
            // When Game.Instance is already gone, there is no resource source left to unsubscribe
            // from, so the unsubscribe is skipped.
            if (Game.Instance != null)
            {
                Game.Instance.Location.OurResources.OnResourceChanged -= OnResourceChangedHandler;
            }
        }

        private void OnResourceChangedHandler(ResourceType resource)
        {
            // The subscription receives every resource change, but only diamond changes move this
            // bar.
            if (resource != ResourceType.DIAMOND)
            {
                return;
            }

            var max = Game.Instance.Location.OurResources.Max.Opt(ResourceType.DIAMOND);
            var current = Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND);
            // Updates here are animated, while InitDiamonds sets the starting value without
            // animation.
            _progressBar.SetProgressAnimated(max, current);
        }

        private void InitDiamonds()
        {
            var game = Game.Instance;
            var resources = game.Location.OurResources;
            var overlayProgressBar = game.GetMainScreen().GetProgressBar(ResourceType.DIAMOND);
            // The bar is a copy of the main screen's diamond bar, so it shares that bar's look but
            // not its state; only this dialog's handler drives it afterwards.
            _progressBar = Instantiate(
                overlayProgressBar,
                _diamondsProgressHolder,
                false);
            _progressBar.SetProgress(
                resources.Max[ResourceType.DIAMOND],
                resources.Current[ResourceType.DIAMOND]);

            var rectTransform = _progressBar.GetComponent<RectTransform>();
            // Putting both anchors and the pivot at (0, 0.5) with a zero offset pins the bar's
            // left-middle point to the holder's left-middle edge.
            rectTransform.anchorMax = rectTransform.pivot = rectTransform.anchorMin = new Vector2(0, 0.5f);
            rectTransform.anchoredPosition = Vector3.zero;

            resources.OnResourceChanged += OnResourceChangedHandler;
        }

        private void OnBuyGemScrollComplete(ResourceType gemScroll)
        {
            var description = DataHelper.GetResourceDescription(gemScroll);
            Main.Instance.GuiManager.ShowMessage(
                Localization.Get("LID.GemScrollPurchaseDialog.Purchase.Complete$1", Localization.Get(description.Name))
            );
            OnBuyComplete?.Invoke(gemScroll);
            Hide(false);
        }

        /// <summary>
        /// Opens nothing when Game.IsNotOurNormalLocation() is true; otherwise it reopens the
        /// gemstone room dialog on the modification-gemstone panel.
        /// </summary>
        private void RestoreDialog()
        {
            if (Game.IsNotOurNormalLocation())
                return;

            var gemstoneRoom = Game.Instance.Location.Rooms.GetRoomByType(RoomType.GEMSTONE_ROOM);

            var dialog = Main.Instance.GuiManager.ShowDialog<GemstoneRoomDialog>();
            dialog.Init(gemstoneRoom);
            dialog.ChangePanelsState(EnchantmentPanelType.ModificationGemstone);
        }
    }
}
