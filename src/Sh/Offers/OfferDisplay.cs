using Sh.Offers.Logic;
using Sh.ServerInteraction;
using Sh.UnityUI.Offer;

namespace Sh.Offers
{
    /// <summary>
    /// How an offer shows itself, from its display settings: its page in the offer dialog (title,
    /// background, end time, the logic's own content, the buy button), its icons, and the shop
    /// diamond good it stands in for. It is shown by itself once per offer.
    /// </summary>
    public class OfferDisplay
    {
        private readonly Offer _offer;
        private readonly Settings.Offer _settings;
        private readonly IOfferLogic _logic;
        private bool _autoShown;

        /// <summary>
        /// The player's last battle, as the battle results pass it on.
        /// </summary>
        public static BattleResult LastBattleResult { get; private set; }

        public OfferDisplay(Offer offer, Settings.Offer settings, IOfferLogic logic)
        {
            _offer = offer;
            _settings = settings;
            _logic = logic;
        }

        public static void SetLastBattleResult(BattleResult result)
        {
            LastBattleResult = result;
        }

        /// <summary>
        /// An offer has a page in the dialog when it has a price to buy it for.
        /// </summary>
        public bool CanShow()
        {
            return _settings.HasPurchase;
        }

        public bool CanAutoShow()
        {
            return CanShow() && !_autoShown;
        }

        public void Show(OfferDescriptionPage page, bool autoShow)
        {
            _autoShown |= autoShow;
            page.Clear();
            if (_settings.Display.HasNewsMessage)
            {
                page.SetTitle(Localization.Get(_settings.Display.NewsMessage.Title, _offer.GetOptionalTextParams()));
                page.SetBackground(_settings.Display.NewsMessage.Image);
            }

            page.SetExpiredTime(_offer.IsOneShot(), _offer.GetDeadTime());
            _logic.ShowCustomInPage(_offer, page);
            page.SetBuyButton(Localization.Get("LID.Offer.Buy"), _offer.GetLocalizedPurchasePrice(), _offer.Purchase);
        }

        /// <summary>
        /// The tab's look is on its prefab; the offer adds nothing to it.
        /// </summary>
        public void Show(OfferPageControlTab tab)
        {
        }

        public OfferShopDiamondModifier GetShopDiamondModifier(int diamondId)
        {
            return _settings.Display.HasReplacedDiamondId && _settings.Display.ReplacedDiamondId == diamondId
                ? new OfferShopDiamondModifier(_offer)
                : null;
        }

        public string GetScreenIcon()
        {
            return _settings.Display.ScreenIcon;
        }

        public string GetCloseConfirmIcon()
        {
            return _settings.Display.CloseConfirmIcon;
        }
    }
}
