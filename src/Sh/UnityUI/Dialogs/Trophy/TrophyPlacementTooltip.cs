/*
 * Explains how a locked trophy pedestal is unlocked and offers the matching action: a throne room
 * level hint, a Facebook post or diamond purchase, or a premium purchase. Init reads the pedestal
 * settings by Id, fills the text and price, and toggles the premium button and Facebook block.
 * Buying checks diamonds, deducts them locally, sends the buy command and opens the pedestal in
 * the TrophyManager, in that order.
 */
using System.Linq;
using Sh.Checkers;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using static Sh.Settings.Resources.Types;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Trophy
{
    public class TrophyPlacementTooltip : BaseTooltip
    {
        [SerializeField] private Text _text;
        [SerializeField] private GameObject _premiumButton;
        [SerializeField] private GameObject _facebookBlock;
        [SerializeField] private Text _priceLabel;

        private int _trophyPedestalId;
        /// <summary>
        /// Diamond price remembered from Init for TryBuyPedestal; it is left unchanged when the
        /// pedestal lists no diamond price.
        /// </summary>
        private int _buyPrice;

        public void Init(int trophyPedestalId)
        {
            _trophyPedestalId = trophyPedestalId;
            var pedestal = DataHelper.Trophy.GetPedestalById(_trophyPedestalId);
            // A pedestal without an unlock type has nothing to explain, so the tooltip closes
            // before any widget is changed.
            if (!pedestal.HasUnlockType)
            {
                Hide();
                return;
            }

            switch (pedestal.UnlockType)
            {
                case Pedestal.Types.PedestalUnlockType.THRONE_ROOM_LEVEL:
                    var restriction = pedestal.RestrictionsList.FirstOrDefault(r => r.Type == Restriction.Types.Type.ROOM_EXISTING_GRADE);
                    // Defaults to level 1 when the pedestal has no room grade restriction.
                    int level = 1;
                    if (restriction != null)
                    {
                        var roomExistingGradeRestriction =
                            restriction.GetExtension(RoomExistingGradeRestriction.Ext);
                        level = roomExistingGradeRestriction.Grade;
                    }
                    _text.text = Localization.Get("LID.TrophyTooltip.UnlockByThroneRoomLevel", level);
                    break;

                case Pedestal.Types.PedestalUnlockType.FACEBOOK_POST_OR_PURCHASE:
                    _priceLabel.text = string.Empty;
                    if (pedestal.HasBuyPrice)
                    {
                        // Only the first diamond entry of the price is used; other resource types
                        // are ignored.
                        var buyPrice = pedestal.BuyPrice.ValuesList.FirstOrDefault(v => v.Type == ResourceType.DIAMOND);
                        if (buyPrice != null)
                        {
                            _buyPrice = buyPrice.Value;
                            _priceLabel.text = _buyPrice.ToString();
                        }
                    }
                    
                    _text.text = Localization.Get("LID.TrophyTooltip.UnlockByFacebook");
                    break;

                case Pedestal.Types.PedestalUnlockType.PURCHASE_PREMIUM:
                    _text.text = Localization.Get("LID.TrophyTooltip.UnlockByPremium");
                    break;
            }

            // These toggles run for every unlock type, so the throne room case shows neither the
            // premium button nor the Facebook block.
            _premiumButton.SetActive(pedestal.UnlockType == Pedestal.Types.PedestalUnlockType.PURCHASE_PREMIUM);
            _facebookBlock.SetActive(pedestal.UnlockType == Pedestal.Types.PedestalUnlockType.FACEBOOK_POST_OR_PURCHASE);
        }

        public void OnPremiumClick()
        {
            var premiumGoodEntity = DataHelper.Shop.GetPremiumShopGoodEntity();
            // The tooltip closes whether or not a premium good was found.
            if (premiumGoodEntity != null)
            {
                premiumGoodEntity.TryPurchase();
            }
            Hide();
        }

        public void OnFacebookClick()
        {
            // Closes all open dialogs and opens the profile dialog for Game.Id; this tooltip does
            // not call Hide itself.
            Main.Instance.GuiManager.CloseActiveDialogs();
            var profileDialog = Main.Instance.GuiManager.ShowDialog<ProfileDialog>();
            profileDialog.Init(Game.Id, null, null);
        }

        public void OnBuyPedestalClick()
        {
            // Hides right after the attempt, even when the check has shown a dialog instead of
            // buying.
            TryBuyPedestal();
            Hide();
        }

        private void TryBuyPedestal()
        {
            var resColl = new ResourcesCollection(ResourceType.DIAMOND, _buyPrice);

            var checkerCase = CheckerCaseFactory.CreateForHasEnoughResources(resColl, null);
            // When diamonds are short, the checker shows its dialog and gets this method as the
            // callback to retry with, and the purchase stops here.
            if (!ComplexChecker.CheckAndShowDialog(checkerCase, TryBuyPedestal))
                return;

            // Diamonds are deducted locally before the command is sent, and the pedestal is opened
            // locally right after it, so the UI updates at once.
            Game.Instance.Location.OurResources.DeltaResources(new ResourcesCollection(ResourceType.DIAMOND, _buyPrice).Invert());

            TrophiesCommand.SendBuyTrophyPedestal(_trophyPedestalId);

            Game.Instance.Location.TrophyManager.ForceOpenPedestal(_trophyPedestalId);
        }
    }
}
