/*
 * Drives the crusade start page: it shows the reset timer, the attempt price and the start button,
 * and opens the squad creation dialog when a crusade is started. The page subscribes to the
 * crusade manager's short-state events only while enabled and redraws on each of them. Starting
 * skips any check when a promo is available or no price is set; otherwise the player's location
 * resources are checked first.
 */
using Sh.Checkers;
using Sh.Crusade;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Crusade.Pages
{
    public class CrusadePageDefault : SlidingDialogPage
    {
        [SerializeField] private Text _buttonLabel;
        [SerializeField] private PriceView _priceView;
        [SerializeField] private GameObject _throbber;
        [SerializeField] private Button _startCrusadeButton;
        [SerializeField] private GameObject _freeAttemptLabel;
        [SerializeField] private Timer _resetTimer;
        [SerializeField] private Image _chestIcon;

        private void Awake()
        {
            _chestIcon.sprite = Main.Instance.ResourcesManager.Icons.Get("chestGradeOctopus");
        }

        private void OnEnable()
        {
            // Both update and expiry redraw the page; the handlers are removed in OnDisable so a
            // hidden page does not react.
            Main.Instance.Session.CrusadeManager.ShortStateUpdated += UpdateView;
            Main.Instance.Session.CrusadeManager.ShortStateExpired += UpdateView;
            UpdateView();
        }

        private void OnDisable()
        {
            Main.Instance.Session.CrusadeManager.ShortStateUpdated -= UpdateView;
            Main.Instance.Session.CrusadeManager.ShortStateExpired -= UpdateView;
        }

        private void UpdateView()
        {
            var crusadeManager = Main.Instance.Session.CrusadeManager;

            // Seconds left until the crusade reset by server time; the timer formats them with
            // FormatSeconds.
            var timeToReset = crusadeManager.ResetTime - GameTime.ServerTime;
            _resetTimer.Init(timeToReset, FormatSeconds);

            // Once the reset time is reached, the price and label are hidden, a throbber is shown
            // and the button is disabled until a short-state event brings a later reset time.
            if (timeToReset <= 0)
            {
                _buttonLabel.gameObject.SetActive(false);
                _priceView.gameObject.SetActive(false);
                _throbber.SetActive(true);
                _startCrusadeButton.interactable = false;
            }
            else
            {
                _buttonLabel.gameObject.SetActive(true);
                _priceView.gameObject.SetActive(true);
                _throbber.SetActive(false);
                _startCrusadeButton.interactable = true;

                var attemptPrice = crusadeManager.Price;
                // A promo or a missing price is shown as a price of zero diamonds, matching the
                // path in StartCrusade that opens the squad dialog without a check.
                if (crusadeManager.IsPromoAvailable || attemptPrice == null)
                {
                    _priceView.Init(ResourceType.DIAMOND, 0);
                }
                else
                {
                    _priceView.Init(attemptPrice.Type, attemptPrice.Value);
                }
            }

            // The free-attempt label is hidden while a promo is available, even when
            // AttemptCanBeFree is true.
            _freeAttemptLabel.SetActive(!crusadeManager.IsPromoAvailable && crusadeManager.AttemptCanBeFree());
        }

        private string FormatSeconds(int seconds)
        {
            // Zero or negative time shows the localized wait text instead of a countdown.
            if (seconds > 0)
            {
                return DateUtils.FormatSeconds(seconds);
            }

            return Localization.Get("LID.TourneyScreen.Wait");
        }


        public void StartCrusade()
        {
            var crusadeManager = Main.Instance.Session.CrusadeManager;
            var attemptPrice = crusadeManager.Price;
            if (crusadeManager.IsPromoAvailable || attemptPrice == null)
            {
                ShowCreateCrusadeSquadDialog();
                return;
            }

            var resources = new ResourcesCollection(attemptPrice.Type, attemptPrice.Value);
            // Resources are checked against the location context, not against the crusade's own
            // resources as in the crusade shop.
            var hasEnoughResourcesCheckerCase = CheckerCaseFactory.CreateForHasEnoughResources(LocationResourcesContext.Instance,
                resources, null);
            // The squad dialog method is also handed to the checker as its follow-up action; when
            // the check fails, this method returns without opening the dialog itself.
            if (!ComplexChecker.CheckAndShowDialog(hasEnoughResourcesCheckerCase, ShowCreateCrusadeSquadDialog))
            {
                return;
            }
            ShowCreateCrusadeSquadDialog();
        }

        private void ShowCreateCrusadeSquadDialog()
        {
            var dlg = Main.Instance.GuiManager.ShowDialog<UnityUI.Dialogs.Crusade.CreateSquad.CreateCrusadeSquadDialog>();
            dlg.Init();
        }

        public void OnPremiumClicked()
        {
            var premium = DataHelper.Shop.GetPremiumShopGoodEntity();
            if (premium != null)
            {
                // The purchase is tried only when the premium shop good exists; otherwise the
                // click does nothing.
                premium.TryPurchase();
            }
        }

        public GameObject GetStartButton()
        {
            return _startCrusadeButton.gameObject;
        }

        public override string GetCaption()
        {
            return Localization.Get("LID.Crusade.GemstoneCove");
        }

        public override bool HasInfoButton()
        {
            return true;
        }

        public override void HandleInfoButton(GameObject buttonObject)
        {
            // The tooltip opens at the clicked button's position, under the enclosing GuiBase.
            var tooltip = Main.Instance.GuiManager.ShowTooltip<UnityUI.Dialogs.Tourney.SimpleTooltipWithHeaderLeftAligned>(GetComponentInParent<GuiBase>(), buttonObject.transform.position);
            tooltip.Init(Localization.Get("LID.Crusade.MainTooltip.Title"), Localization.Get("LID.Crusade.MainTooltip.Description"));
        }

        public override bool HasBackButton()
        {
            return false;
        }

        public override void HandleBackButton()
        {
        }
    }
}
