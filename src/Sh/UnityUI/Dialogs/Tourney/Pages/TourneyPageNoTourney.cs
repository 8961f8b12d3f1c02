/*
 * Tourney page shown while no tourney is running. It lets the player choose how to pay for the
 * next one, previews rewards, and shows the join price and ticket count. An injected
 * TourneyPageNoTourneyState supplies the rules: whether the next tourney is free, whether joining
 * is disabled, the price, and the join action. When the tourney is not free, a slider picks
 * tickets (left) or food (right), and a static SliderPositionMemory keeps the side across page
 * instances. Init subscribes to free-tourney, state and resource changes, each routed to refresh
 * methods. OnDestroy unsubscribes and disposes the state.
 */
using System;
using System.Linq;
using Sh;
using Sh.Data;
using Sh.ServerInteraction;
using Sh.Settings;
using static Sh.Settings.TourneySettings.Types;
using Sh.Tourney;
using Sh.UI;
using Sh.UnityUI.Dialogs.Inventory;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;
using TourneyParticipationType = Sh.ServerInteraction.TourneyParticipationType;

namespace Sh.UnityUI.Dialogs.Tourney.Pages
{
    public class TourneyPageNoTourney : SlidingDialogPage
    {
        [SerializeField]
        private GameObject _participationTypeBlock;
        [SerializeField]
        private GameObject _freeParticipationBlock;
        [SerializeField]
        private TourneySlider _tourneySlider;
        [SerializeField]
        private GameObject _joinButton;
        [SerializeField]
        private Text _joinPriceText;
        [SerializeField]
        private Text _joinButtonText;
        [SerializeField]
        private Image _joinPriceResource;
        [SerializeField]
        private GameObject _joinPriceBlock;
        [SerializeField]
        private TourneyRewardsPreviewPanel _rewardsPreviewPanel;
        [SerializeField]
        private Text _ticketsCount;
        [SerializeField]
        private GameObject _ticketsPlusButton;
        [SerializeField]
        private TourneyPageNoTourneyVariant _rewardsPart;
        
        /// <summary>
        /// At or below this ticket count the plus button shows and a ticket click opens the
        /// purchase dialog; 2 tickets shows it, 3 does not.
        /// </summary>
        private const int TicketsCountThreshold = 2;
        
        /// <summary>
        /// Static, so the remembered slider side outlives any single page instance.
        /// </summary>
        private static SliderPositionMemory _sliderPositionMemory;
        /// <summary>
        /// Null until Init; being non-null marks the page as initialized, which guards double Init
        /// and the refresh in OnEnable.
        /// </summary>
        private TourneyPageNoTourneyState _state;

        #region page control methods

        public override string GetCaption()
        {
            return Localization.Get("LID.TourneyDialog.DefaultPage.Caption");
        }

        public override bool HasInfoButton()
        {
            return true;
        }

        public override void HandleInfoButton(GameObject buttonObject)
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltipWithHeaderLeftAligned>(GetComponentInParent<GuiBase>(), buttonObject.GetComponent<RectTransform>().position);
            tooltip.Init(Localization.Get("LID.TourneyDialog.Tooltip.Caption"), Localization.Get("LID.TourneyDialog.Tooltip.Text"));
        }

        #endregion

        /// <summary>
        /// Runs once per page; a second call logs and returns without subscribing again. The slider
        /// is placed before Changed is subscribed, so that first placement does not reach
        /// OnSliderValueChanged. The participation blocks are set before rewards and the join
        /// button, which both read the current participation type.
        /// </summary>
        public void Init(TourneyPageNoTourneyState state)
        {
            if (_state != null)
            {
                Logger.Error("TourneyPageNoTourney double init not supported");
                return;
            }

            Main.Instance.Session.TourneyManager.Common.FreeTourneysStateChanged += OnSomethingChanged;
            _state = state;
            _state.RequestStateChanged += OnSomethingChanged;
            ForceRefreshSlider();
            _tourneySlider.Changed += OnSliderValueChanged;
            RefreshParticipationTypeBlocks();
            RefreshRewards(true);
            RefreshJoinButton();
            _rewardsPart.LoadChestImage();
            
            Game.Instance.Location.OurResources.OnResourceChanged += OnResourcesChanged;
            RefreshTicketsCount();
        }

        /// <summary>
        /// Unity can call OnEnable before Init, hence the null check; each later activation
        /// refreshes rewards immediately.
        /// </summary>
        protected void OnEnable()
        {
            if (_state != null)
            {
                RefreshRewards(true);
            }
        }

        private void OnSomethingChanged()
        {
            RefreshParticipationTypeBlocks();
            RefreshRewards(false);
            RefreshJoinButton();
        }

        /// <summary>
        /// Only ticket changes matter here: the count label, and the join label, which depends on
        /// having enough tickets.
        /// </summary>
        private void OnResourcesChanged(ResourceType resource)
        {
            if (resource == ResourceType.TOURNEY_TICKET)
            {
                RefreshTicketsCount();
                RefreshJoinButton();
            }
        }

        private void RefreshTicketsCount()
        {
            var tickets = Game.Instance.Location.OurResources.Current[ResourceType.TOURNEY_TICKET];
            _ticketsCount.text = StringUtils.FormatInt(tickets);
            _ticketsPlusButton.SetActive(tickets <= TicketsCountThreshold);
        }

        /// <summary>
        /// Unsubscribing from resources is skipped when Game.Instance is null. The page owns the
        /// state, so it disposes it and clears the reference here.
        /// </summary>
        protected void OnDestroy() 
        {
            if (Game.Instance != null)
            {
                Game.Instance.Location.OurResources.OnResourceChanged -= OnResourcesChanged;
            }
            Main.Instance.Session.TourneyManager.Common.FreeTourneysStateChanged -= OnSomethingChanged;
            if (_state != null)
            {
                _state.RequestStateChanged -= OnSomethingChanged;
                _state.Dispose();
                _state = null;
            }
        }

        /// <summary>
        /// Creates the shared memory on first use, places the slider on the remembered side (or
        /// left if tickets appeared since), then records that side and the current ticket count.
        /// </summary>
        private void ForceRefreshSlider()
        {
            if (_sliderPositionMemory == null)
            {
                _sliderPositionMemory = new SliderPositionMemory();
            }
            _tourneySlider.SetOnLeftSideImmediately(_sliderPositionMemory.IsNewPositionLeft());
            _sliderPositionMemory.Update(_tourneySlider.IsOnLeftSide());
        }

        /// <summary>
        /// Each slider move records the new side and the ticket count at that moment, then updates
        /// rewards and price for the new type.
        /// </summary>
        private void OnSliderValueChanged()
        {
            if (_sliderPositionMemory != null)
            {
                _sliderPositionMemory.Update(_tourneySlider.IsOnLeftSide());
            }
            RefreshRewards(false);
            RefreshJoinButton();
        }

        /// <summary>
        /// The free block and the participation-type block are shown exclusively. The slider is
        /// repositioned only when the type block goes from hidden to shown, for example when a free
        /// tourney is no longer available and the paid choice appears.
        /// </summary>
        private void RefreshParticipationTypeBlocks()
        {
            _freeParticipationBlock.SetActive(_state.NextTourneyIsFree());
            bool wasParticipationTypeVisible = _participationTypeBlock.activeSelf;
            bool participationTypeVisible = !_state.NextTourneyIsFree();
            _participationTypeBlock.SetActive(participationTypeVisible);
            
            if (participationTypeVisible && !wasParticipationTypeVisible)
            {
                ForceRefreshSlider();
            }
        }

        /// <summary>
        /// Does nothing outside our normal location. Rewards are looked up by the owner's throne
        /// room grade and the current participation type. When no settings are found, it logs an
        /// error and the rewards shown before stay on screen.
        /// </summary>
        private void RefreshRewards(bool immediate)
        {
            if (!Game.IsOurNormalLocation())
            {
                return;
            }
            TourneyParticipationType type = GetCurrentParticipationType();
            TourneyRewardsByParticipate rewards = DataHelper.Tourney.GetRewardsSettings(Main.Instance.Session.Owner.ThroneRoomGrade, type);
            if (rewards == null)
            {
                Logger.Error("TourneyPageNoTourney.RefreshRewards no rewards found");
                return;
            }
            _rewardsPart.RefreshRewards(immediate, rewards, _rewardsPreviewPanel);
        }

        /// <summary>
        /// The button is desaturated when the state reports joining as disabled; OnJoinButtonClick
        /// still forwards to the state without checking this.
        /// </summary>
        private void RefreshJoinButton()
        {
            Desaturation.SetEnabled(_joinButton, _state.IsAttackButtonDisabled());
            TourneyParticipationType type = GetCurrentParticipationType();
            switch (type)
            {
                case TourneyParticipationType.FREE:
                    _joinPriceBlock.SetActive(false);
                    _joinButtonText.text = Localization.Get("LID.TourneyDialog.NoTourneyPage.Join");
                    break;
                case TourneyParticipationType.TOURNEY_TICKET:
                case TourneyParticipationType.FOOD:
                    ResourcesCollection adjustedPrice = _state.GetStartTourneyPrice(GetCurrentParticipationType());
                    // Only the first resource in the price is shown; a price holding one ticket
                    // entry shows the ticket icon and its amount.
                    if (adjustedPrice.Any())
                    {
                        var price = adjustedPrice.FirstOrDefault();
                        _joinPriceBlock.SetActive(true);
                        _joinPriceResource.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(price.Key);
                        _joinPriceText.text = StringUtils.FormatInt(price.Value);
                    }
                    else
                    {
                        Logger.Error("TourneyPageNoTourney.RefreshJoinButton no price");
                        _joinPriceBlock.SetActive(false);
                    }

                    // For tickets, the label switches to the purchase text when the player cannot
                    // afford the price; food always shows Join.
                    if (type == TourneyParticipationType.TOURNEY_TICKET)
                    {
                        _joinButtonText.text = Game.Instance.Location.OurResources.HasEnoughResources(adjustedPrice)
                            ? Localization.Get("LID.TourneyDialog.NoTourneyPage.Join")
                            : Localization.Get("LID.TourneyDialog.NoTourneyPage.PurchaseTickets");
                    }
                    else
                    {
                        _joinButtonText.text = Localization.Get("LID.TourneyDialog.NoTourneyPage.Join");
                    }
                    break;
                default:
                    Logger.Error("TourneyPageNoTourney.RefreshJoinButton unknown participation type");
                    break;
            }
        }

        public void OnJoinButtonClick()
        {
            _state.OnJoinButtonClick(GetCurrentParticipationType());
        }

        /// <summary>
        /// A free tourney overrides the slider; otherwise left means tickets and right means food.
        /// </summary>
        private TourneyParticipationType GetCurrentParticipationType()
        {
            return _state.NextTourneyIsFree()
                ? TourneyParticipationType.FREE
                : (_tourneySlider.IsOnLeftSide() ? TourneyParticipationType.TOURNEY_TICKET : TourneyParticipationType.FOOD);
        }


        public override bool HasBackButton()
        {
            return false;
        }

        public override void HandleBackButton()
        {
        }

        /// <summary>
        /// Opens the contents of the chest that ticket participation may award at the current
        /// throne room grade. Nothing happens when that reward type has no chanced award.
        /// </summary>
        public void OnSuperChestClick()
        {
            SettingsPerThroneRoomGrade settings = DataHelper.Tourney.GetSettingsForThroneRoom(Game.Instance.Location.Rooms.GetThroneRoomGrade());
            RewardsPerParticipationType rewards = settings.RewardsList
                .FirstOrDefault(type => type.ParticipationType == TourneyParticipationType.TOURNEY_TICKET);
            if (rewards == null)
            {
                Logger.Error("TourneyPageNoTourney.OnSuperChestClick no rewards found");
                return;
            }
            if (!rewards.HasChancedAward)
                return;
            
            var chest = DataHelper.Chests.GetChest(rewards.ChancedAward.ChestId);
            if (chest != null)
            {
                Main.Instance.GuiManager.ShowDialog<ChestContentInfoDialog>().InitChestInfo(chest);
            }
            else
            {
                Logger.Error("TourneyPageNoTourney.OnSuperChestClick no chest");
            }
        }

        /// <summary>
        /// Uses the same threshold as the plus button: at or below it the purchase dialog opens,
        /// above it the ticket info dialog.
        /// </summary>
        public void OnTourneyTicketsClick()
        {
            var tickets = Game.Instance.Location.OurResources.Current[ResourceType.TOURNEY_TICKET];
            if (tickets <= TicketsCountThreshold)
            {
                Main.Instance.GuiManager.ShowDialog<BuyTourneyTicketsDialog>().Init(1, null, false);
            }
            else
            {
                Main.Instance.GuiManager.ShowDialog<TourneyTicketInfoDialog>();
            }
        }

        /// <summary>
        /// Supplies the page's rules. RequestStateChanged lets an implementation make the page
        /// refresh its participation blocks, rewards and join button.
        /// </summary>
        public abstract class TourneyPageNoTourneyState
        {
            public event Action RequestStateChanged;
            
            protected void CallRequestStateChanged()
            {
                RequestStateChanged?.Invoke();
            }
            
            public abstract bool NextTourneyIsFree();
            public abstract bool IsAttackButtonDisabled();
            public abstract void Dispose();
            public abstract void OnJoinButtonClick(TourneyParticipationType participationType);
            public abstract ResourcesCollection GetStartTourneyPrice(TourneyParticipationType getCurrentParticipationType);
        }

        /// <summary>
        /// Holds the last slider side and the ticket count seen at that time. Before any Update the
        /// side is left and the count is 0.
        /// </summary>
        private class SliderPositionMemory
        {
            private int _lastSeenTickets;
            private bool _left = true;

            public SliderPositionMemory()
            {
            }

            /// <summary>
            /// Called after every placement or user move, so the next IsNewPositionLeft compares
            /// against the tickets at that moment.
            /// </summary>
            public void Update(bool isOnLeftSide)
            {
                _left = isOnLeftSide;
                _lastSeenTickets = Game.Instance.Location.OurResources.Current[ResourceType.TOURNEY_TICKET];
            }

            public bool IsNewPositionLeft()
            {
                int currentTickets = Game.Instance.Location.OurResources.Current[ResourceType.TOURNEY_TICKET];
                // Moves the slider to the left when tickets went from 0 to some; for example 0
                // seen before and 3 now gives left. Otherwise the remembered side is kept.
                return currentTickets > 0 && _lastSeenTickets == 0 ? true : _left;
            }
        }
    }
}
