/*
 * Offer combines one offer's server settings with its replaceable state, hands type-specific
 * behaviour to an IOfferLogic and display work to OfferDisplay. The price, fake shop good and news
 * message are built on first request and cached. Purchasing goes through _purchase, which is
 * DefaultOfferPurchase until SetCustomPurchase swaps it, as OnCreateOffer does for selectable
 * rewards. UpdateState accepts a new state only for the same offer id and activation time.
 */
using JetBrains.Annotations;
using Sh.News;
using Sh.Offers.Logic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Offer;
using Sh.Utils.Log;

namespace Sh.Offers
{
	public class Offer : IOffer, IOfferPageContent
	{
		private IShopGoodEntity _fakeShopGood;
		/// <summary>
		/// Cached after the first non-null creation; later calls with other notification arguments
		/// get that first message.
		/// </summary>
		private INewsMessage _newsMessage;

		private readonly OfferDisplay _display;
		private readonly Settings.Offer _settings;
		private OfferState _state;
		private readonly IOfferLogic _logic;
		/// <summary>
		/// Built from the settings purchase on the first GetPurchase call and reused afterwards.
		/// </summary>
		private RealPurchase _price;
		private IOfferPurchase _purchase;

		public Offer(Settings.Offer settings, OfferState state, IOfferLogic logic)
		{
			_logic = logic;
			_settings = settings;
			_state = state;
			// Created after logic and settings are assigned, because the display receives both.
			_display = new OfferDisplay(this, _settings, _logic);

			_purchase = DefaultOfferPurchase.Instance;
		}

		public OfferState State => _state;

		public Settings.Offer Settings => _settings;

		public System.Collections.Generic.IList<Reward> GetRewardsForUi(bool completed)
		{
			return _logic.GetRewardsForUi(this, completed);
		}

		public bool IsDeadByCustomLogic()
		{
			return _logic.IsDeadByCustomLogic(this);
		}

		public bool ShouldAutoApply()
		{
			// The offer auto-applies when the settings or the logic demand immediate application;
			// otherwise it auto-applies only when there is no news message to show.
			if (this._settings.ShouldApplyImmediately || _logic.ShouldApplyImmediately())
			{
				return true;
			}

			return !this._settings.Display.HasNewsMessage;
		}

		public void Apply()
		{
			// Logic is never applied outside the player's own normal location.
			if (Game.IsNotOurNormalLocation())
			{
				Logger.Error("Offer.Apply no location or visit");
				return;
			}

			_logic.ApplyOnLocation(this);
		}

		public int GetId()
		{
			return _settings.Id;
		}

		public int GetActivationTime()
		{
			// Returns 0 when the state has no activation time.
			return !_state.HasActivateTime ? 0 : _state.ActivateTime;
		}

		public RealPurchase GetPurchase()
		{
			return _price ?? (_price = new RealPurchase(this.Settings.Purchase));
		}

		public string GetLocalizedPurchasePrice()
		{
			return ShopManager.DiamondPrices.GetPrice(GetPurchase());
		}

		public ProductsDidFinishedInfo GetProductInfo()
		{
			return ShopManager.DiamondPrices.GetProductInfo(GetPurchase());
		}

		public IShopGoodEntity GetFakeShopGood()
		{
			// A null result is not cached by ??, so an offer without a shop good re-runs the check
			// on every call.
			return _fakeShopGood ?? (_fakeShopGood = CreateFakeShopGood());
		}

		private IShopGoodEntity CreateFakeShopGood()
		{
			if (!_settings.Display.HasShopGood)
			{
				return null;
			}

			return new OfferShopGoodEntity(this, _settings.Display.ShopGood);
		}

		public INewsMessage GetNewsMessage(Notification notification, bool offerWasApplied)
		{
			// As with the shop good, a null message is rebuilt on each call, and arguments are
			// taken from the first call that creates one.
			return _newsMessage ?? (_newsMessage = CreateNewsMessage(notification, offerWasApplied));
		}

		private INewsMessage CreateNewsMessage(Notification notification, bool offerWasApplied)
		{
			if (!_settings.Display.HasNewsMessage)
			{
				return null;
			}

			return _logic.CreateNewsMessage(this, notification, offerWasApplied);
		}

		public bool CanDieByTime()
		{
			return _state.HasCompleteTime;
		}

		public int GetDeadTime()
		{
			return _state.CompleteTime;
		}

		public bool IsDeadByTime(int additionalMaxTimeToLive)
		{
			// Dead once complete time plus the extra time is not after server time. With complete
			// time 1000 and extra 60, the offer is dead at 1060 and alive at 1059.
			return CanDieByTime() && !(_state.CompleteTime + additionalMaxTimeToLive > GameTime.ServerTime);
		}

		public bool IsOneShot()
		{
			// One-shot requires both the settings flag and the enabled OneShotOffer A/B test.
			return _settings.IsOneShot && Main.Instance.Session.ABTesting.OneShotOffer.IsOn();
		}

		public bool CanShowInDialog()
		{
			return _display.CanShow();
		}

		public bool CanAutoShowInDialog()
		{
			return _display.CanAutoShow();
		}

		public void ShowInDialog(OfferDescriptionPage page, bool autoShow)
		{
			_display.Show(page, autoShow);
		}

		public bool Equals(IOfferPageContent offer)
		{
			// Equality is by id only; any content that is not an IOffer is unequal.
			IOffer eOffer = offer as IOffer;
			if (eOffer == null)
			{
				return false;
			}

			return eOffer.GetId() == this.GetId();
		}

		public void ShowInTab(OfferPageControlTab tab)
		{
			_display.Show(tab);
		}

		public OfferShopDiamondModifier GetShopDiamondModifier(int diamondId)
		{
			return _display.GetShopDiamondModifier(diamondId);
		}

		public string GetScreenIcon()
		{
			return _display.GetScreenIcon();
		}

		public bool NeedShowClanEmblem()
		{
			return false;
		}

		public string GetCloseConfirmIcon()
		{
			return _display.GetCloseConfirmIcon();
		}

		public object[] GetOptionalTextParams()
		{
			return _logic.GetOptionalTextParams(this);
		}

		public void SetCustomPurchase(IOfferPurchase purchase)
		{
			_purchase = purchase;
		}

		public IOfferPurchase GetCurrentPurchase()
		{
			return _purchase;
		}

		public void Purchase()
		{
			_purchase.Perform(GetPurchase());
		}

		public void UpdateState(OfferState state)
		{
			// A null state, or one with a different offer id or activation time, is rejected and
			// logged, and the current state is kept.
			if (state == null || state.OfferId != _state.OfferId || state.ActivateTime != _state.ActivateTime)
			{
				Logger.Error("Can not replace offer state");
				return;
			}

			_state = state;
		}

		[CanBeNull]
		public OfferAbTestElement.Types.Changes GetChanges(int abTestingClientValue)
		{
			// The first element whose client value matches wins; null is returned when none
			// matches.
			for (int i = 0; i < _settings.AbTestList.Count; ++i)
			{
				OfferAbTestElement element = _settings.AbTestList[i];
				if (element.ClientValue == abTestingClientValue)
				{
					return element.Changes;
				}
			}

			return null;
		}
	}
}
