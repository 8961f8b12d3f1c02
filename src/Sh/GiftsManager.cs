/*
 * Tracks the player's friend-gift state: friends gifted in the current sending interval, sends in
 * progress, received gifts, how many received gifts can still be taken, and progress toward a
 * sending reward. Init loads everything from a server state response. CheckInterval rolls the
 * interval forward once server time reaches its end, clearing the sent list and resetting the take
 * allowance. A Facebook send marks the friend as in progress until Send, a cancel, app focus or an
 * 11-second timeout clears it. Send enforces the per-interval limit and notifies the server.
 * Events let listeners refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;

namespace Sh
{
    public class GiftsManager
    {
        /// <summary>
        /// Interval bounds in GameTime.ServerTime units. A zero bound disables rollover.
        /// </summary>
        private int _intervalStartTime;
        private int _intervalFinishTime;

        /// <summary>
        /// Game ids of friends already gifted in the current interval.
        /// </summary>
        private List<int> SentGifts { get; set; }
        public int SentGiftsCount { get { return SentGifts.Count; } }

        /// <summary>
        /// Maps a friend's game id to the GameTime.SecondsFromStart value when a Facebook send
        /// began.
        /// </summary>
        private Dictionary<int, int> SentGiftsStarted { get; set; }

        public List<GiftsStateResponse.Types.InboundGift> ReceivedGifts { get; private set; }

        /// <summary>
        /// Number of received gifts that may still be taken; TakeGift decrements it and zero blocks
        /// taking.
        /// </summary>
        public int LeastTakeAmount { get; private set; }
        public int SentGiftsForReward { get; private set; }

        public event Action OnReceivedGiftsCountChanged;
        public event Action OnSentGiftsStateChanged;
        /// <summary>
        /// Static, raised on the first Init after subscribing and then cleared, so each
        /// subscription fires once.
        /// </summary>
        public static event Action OnInit;
        
        public GiftsManager()
        {
            SentGifts = new List<int>();
            SentGiftsStarted = new Dictionary<int, int>();
            ReceivedGifts = new List<GiftsStateResponse.Types.InboundGift>();
        }

        public bool GiftSendLimitReached {
            get 
            {
                return SentGifts.Count >= GetGiftsLimit();
            }
        }
        
        public bool IsGiftSendingTo(int gameId)
        {
            foreach (var sendingState in SentGiftsStarted)
            {
                // An entry expires once more than 11 seconds have passed: started at 100, it is
                // still sending at 111 and is removed at 112. The break avoids continuing the loop
                // after the dictionary is modified.
                if (sendingState.Key != gameId || GameTime.SecondsFromStart - sendingState.Value <= 11)
                {
                    continue;
                }
                
                SentGiftsStarted.Remove(gameId);
                break;
            }
            
            return SentGiftsStarted.ContainsKey(gameId);
        }

        public bool IsGiftSentOrSendingTo(int gameId)
        {
            return IsGiftSendingTo(gameId) || SentGifts.Contains(gameId);
        }
        
        public int IntervalFinishTime
        {
            get
            {
                // Reading the finish time rolls the interval forward first, so an elapsed end is
                // not returned.
                CheckInterval();

                return _intervalFinishTime;
            }
            private set { _intervalFinishTime = value; }
        }
        
        public void CheckInterval()
        {
            // Nothing happens while the bounds are unset or not increasing.
            if (_intervalStartTime == 0 || _intervalFinishTime == 0 || _intervalFinishTime <= _intervalStartTime)
            {
                return;
            }

            // Rollover starts when server time equals the finish time.
            if (_intervalFinishTime > GameTime.ServerTime)
            {
                return;
            }

            int interval = _intervalFinishTime - _intervalStartTime;
            // Jumps over whole elapsed intervals. With start 1000, finish 1600 and server time
            // 2900, interval 600 and (2900-1600)/600 = 2 give start 2800 and finish 3400.
            _intervalStartTime = _intervalFinishTime + (GameTime.ServerTime - _intervalFinishTime) / interval * interval;
            _intervalFinishTime = _intervalStartTime + interval;
            SentGifts.Clear();
            LeastTakeAmount = DataHelper.Gifts.GetTakeGiftsLimit();
        }

        public void Init(GiftsStateResponse res)
        {
            SentGifts = new List<int>(res.SentGiftsGameIdsList);
            SentGiftsStarted.Clear();
            ReceivedGifts = new List<GiftsStateResponse.Types.InboundGift>(res.InboundList);
            LeastTakeAmount = res.LeastTakeAmount;
            SentGiftsForReward = res.SentRewardBonusValue;
            
            _intervalStartTime = res.IntervalStartTime;
            // Goes through the private setter, so no interval check runs here.
            IntervalFinishTime = res.IntervalFinishTime;

            if (OnReceivedGiftsCountChanged != null)
            {
                OnReceivedGiftsCountChanged();
            }

            if (OnInit != null)
            {
                OnInit();

                OnInit = null;
            }
        }

        public void ReceivedGift(NewGiftWasDeliveredResponse res)
        {
            GiftsStateResponse.Types.InboundGift inboundGift = res.InboundGift;
            // Only one gift per donor is kept: a newer gift replaces the old one, the count does
            // not change and no event is raised.
            if (ReceivedGifts.Any(item => item.Donor.Character.Id == inboundGift.Donor.Character.Id))
            {
                ReceivedGifts.RemoveAll(item => item.Donor.Character.Id == inboundGift.Donor.Character.Id);
                
                ReceivedGifts.Add(inboundGift);
            }
            else
            {
                ReceivedGifts.Add(inboundGift);

                if (OnReceivedGiftsCountChanged != null)
                {
                    OnReceivedGiftsCountChanged();
                }
            }
        }

        public bool CanTakeGift(GiftsStateResponse.Types.InboundGift gift)
        {
            // Requires a remaining allowance and a gift that is in the received list.
            return LeastTakeAmount != 0 && ReceivedGifts.Contains(gift);
        }

        public void TakeGift(GiftsStateResponse.Types.InboundGift gift)
        {
            if (!CanTakeGift(gift))
            {
                return;
            }

            // The reward depends on the gift's throne level and is granted locally before the
            // server is told.
            Resources resource = DataHelper.Gifts.GetGiftForThroneRoom(gift.ThroneLevel);
            Reward reward = RewardsManager.CreateResourceReward(resource);
            RewardsManager.GiveWithoutCheck(new[] { reward });

            ReceivedGifts.Remove(gift);

            LeastTakeAmount -= 1;
            
            if (OnReceivedGiftsCountChanged != null)
            {
                OnReceivedGiftsCountChanged();
            }
            
            FriendsGiftsCommand.TakeGift(gift.Donor.Character.Id);
        }
        
        public void SendViaFacebook(FindFriendsResponse.Types.SocialFriend socialFriend)
        {
            // Dictionary.Add throws if this friend is already marked as in progress.
            SentGiftsStarted.Add(socialFriend.FriendInfo.Character.Id, GameTime.SecondsFromStart);
            FacebookManager.SendGiftMessage(socialFriend);
            
            if (OnSentGiftsStateChanged != null)
            {
                OnSentGiftsStateChanged();
            }
        }
        
        public void OnApplicationFocus()
        {
            // The event is raised only when there was something to clear.
            if (SentGiftsStarted.Count == 0)
            {
                return;
            }

            SentGiftsStarted.Clear();
            
            if (OnSentGiftsStateChanged != null)
            {
                OnSentGiftsStateChanged();
            }
        }
        
        public void FacebookGiftMessageCancelled(FindFriendsResponse.Types.SocialFriend socialFriend)
        {
            SentGiftsStarted.Remove(socialFriend.FriendInfo.Character.Id);
            
            if (OnSentGiftsStateChanged != null)
            {
                OnSentGiftsStateChanged();
            }
        }

        public void Send(FindFriendsResponse.Types.SocialFriend socialFriend)
        {
            CheckInterval();
            // The in-progress mark is cleared before the checks, so a rejected send clears it too.
            SentGiftsStarted.Remove(socialFriend.FriendInfo.Character.Id);

            // When the limit is reached or the friend was already gifted, the method returns
            // without an event or a server call.
            if (SentGifts.Count >= GetGiftsLimit())
            {
                return;
            }
            
            if (SentGifts.Contains(socialFriend.FriendInfo.Character.Id))
            {
                return;
            }

            SentGifts.Add(socialFriend.FriendInfo.Character.Id);

            // Counts toward the reward and wraps at the limit. With a limit of 5, a count of 4
            // rises to 5, reaches the limit and returns to 0.
            if (SentGiftsForReward < DataHelper.Gifts.GetSentGiftsLimitForReward())
            {
                SentGiftsForReward += 1;
            }

            if (DataHelper.Gifts.GetSentGiftsLimitForReward() <= SentGiftsForReward)
            {
                SentGiftsForReward -= DataHelper.Gifts.GetSentGiftsLimitForReward();
            }
            
            FriendsGiftsCommand.SendGift(socialFriend.FriendInfo.Character.Id, AccountType.FACEBOOK, FacebookManager.CurrentFacebookAccountId);
            
            if (OnSentGiftsStateChanged != null)
            {
                OnSentGiftsStateChanged();
            }
        }

        /// <summary>
        /// Default limit plus any extra from the ADDITIONAL_FRIENDS_GIFT feature; a current
        /// Main.Instance.Session is required.
        /// </summary>
        public static int GetGiftsLimit()
        {
            int limit = DataHelper.Gifts.GetDefaultSentGiftsLimit();

            if (Main.Instance.Session.Features.HasFeature(LocationFeature.Types.FeatureType.ADDITIONAL_FRIENDS_GIFT))
            {
                var f = Main.Instance.Session.Features.GetFeature<AdditionalValueFeatureIntegrator>(
                    LocationFeature.Types.FeatureType.ADDITIONAL_FRIENDS_GIFT);
                limit += f.GetAdditionalValue();
            }
            
            return limit;
        }
    }
}
