/*
 * Shows a timed wish as a clickable bubble over a unit and resolves it once, as success or
 * failure. Init stores the server entry and wish data, builds the UnitPhrase bubble and turns
 * click activity on; bubble clicks go to RealizeClickActivity, which checks the time left and then
 * whether the location's resources cover the cost. The time system calls UpdateGameTime, which
 * fails the wish once its time has run out. Success spends the cost, plays effects and reports to
 * the session's wishes, while Fail only shows fines; both set a flag and destroy the component,
 * and the flags turn a second resolution into a no-op. Random events switch click activity off and
 * on through the listener methods.
 */
using System;
using Sh.Animations;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.LocationObjectsElements;
using Logger = Sh.Utils.Log.Logger;
using Units;
using UnityEngine;
using Sh.ServerInteraction;
using Sh.Rooms.StateListeners;

namespace Sh.Units
{
    public class WishComponent : MonoBehaviour, ITimeDependentBehaviour, IClickActivityHolder, IRandomEventListener
    {
        private Unit _unit;
        private Wish _wish;
        private WishEntry _wishEntry;

        private UnitPhrase _phrase;
        private bool _clickActivity;
        private bool _isFailed;
        private bool _isSuccess;
        private bool _underRandomEvent;

        protected void Awake()
        {
            // Registers with the time system so UpdateGameTime gets called; OnDestroy unregisters,
            // checking Game.Instance first since it may already be null then.
            Game.Instance.TimedGameObjectsCollection.AddBehaviour(this);
            _unit = GetComponentInParent<Unit>();
        }

        protected void OnDestroy()
        {
            if (Game.Instance != null)
            {
                Game.Instance.TimedGameObjectsCollection.RemoveBehaviour(this);
            }

            // The bubble component goes with the wish, and click handling for the unit is then
            // told that this holder is inactive.
            Destroy(_phrase);

            ChangeClickActivity(false);
        }

        public void Init(WishEntry wishEntry, Wish wish)
        {
            _wish = wish;
            _wishEntry = wishEntry;

            InitPhrase();
            ChangeClickActivity(true);
        }

        public TimeDependentType GetTimeDependentType()
        {
            return TimeDependentType.LocationBehaviour;
        }

        public int GetTimeDependentId()
        {
            return 2;
        }

        private int GetLeftTime()
        {
            // Time left is start plus duration minus server time; e.g. start 100, duration 60,
            // server time 130 gives 30, and any value of 0 or less counts as expired.
            return _wishEntry.StartTime + _wishEntry.Duration - GameTime.ServerTime;
        }

        private void InitPhrase()
        {
            _phrase = gameObject.AddComponent<UnitPhrase>();
            _phrase.SetBubbleImage("bubble");
            _phrase.Bubble.OnClickAction += RealizeClickActivity;
            // An icon takes precedence over text; a wish with neither logs an error and the bubble
            // shows neither.
            if (!string.IsNullOrEmpty(_wish.Icon))
            {
                _phrase.ShowIcon(Main.Instance.SpriteStorages.WishIcons.GetSprite(_wish.Icon), GetLeftTime());
            }
            else if (!string.IsNullOrEmpty(_wish.Text))
            {
                _phrase.ShowText(Localization.Get(_wish.Text), GetLeftTime());
            }
            else
            {
                Logger.Error("Wish is empty(no icon, no text)");
            }
        }

        public void UpdateGameTime()
        {
            if (GetLeftTime() <= 0)
                Fail();
        }

        public void SetVisible(bool active)
        {
            if (_phrase != null)
            {
                _phrase.SetVisibility(active);
            }
        }
        
        /// <summary>
        /// IClickActivityHolder implementation
        /// </summary>
        public ClickActivityPriority GetPriority()
        {
            return ClickActivityPriority.Wish;
        }

        private void ChangeClickActivity(bool activity)
        {
            _clickActivity = activity;
            ClickActivityHolderHelper.OnActivityHoldersChanged(_unit);
        }

        public bool HasClickActivity()
        {
            // Clicks are accepted only when Init turned activity on, no random event is running
            // and the wish is not yet resolved.
            return !_underRandomEvent && !_isFailed && !_isSuccess && _clickActivity;
        }

        public bool IsDestroyed()
        {
            // A resolved wish counts as destroyed even before the engine removes the component,
            // which lets WishViewController attach a new wish to the same unit.
            return _isFailed || _isSuccess;
        }

        public void RealizeClickActivity()
        {
            // Expiry is checked again on click, since the deadline may have passed after the last
            // UpdateGameTime call.
            if (GetLeftTime() <= 0)
            {
                Fail();
                return;
            }
            
            if (Game.Instance.Location.OurResources.HasEnoughResources(ResourcesCollection.CreateFromData(_wish.Cost)))
            {
                Success();
            }
            else
            {
                var notEnoughMessage = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
                notEnoughMessage.InitOkDialog(Localization.Get("LID.Wishes.NotEnouchResources.Title"), Localization.Get("LID.Wishes.NotEnouchResources.Message"), Localization.Get("LID.Ok"));
            }
            
            // The click sounds play whether the wish succeeded or resources fell short; an expired
            // wish returns earlier and plays none.
            Main.Instance.Audio.PlaySound(Audio.SoundIds.Click);
            Game.Instance.Location.UnitsSounds.TryPlaySound(UnitSoundType.ClickWishes, DataHelper.GetSoundsSettings().ClickWishesSoundsList, _unit.Sex);
        }

        private void Success()
        {
            // Guards against resolving twice, e.g. a click and an expiry in the same frame,
            // because Destroy removes the component only at the end of the frame.
            if (_isSuccess || _isFailed)
                return;

            _isSuccess = true;

            ChangeClickActivity(false);

            // The cost is inverted so DeltaResources subtracts it, and each inverted entry starts
            // a resource flight from the unit.
            var invertedCost = ResourcesCollection.CreateFromData(_wish.Cost).Invert();
            Game.Instance.Location.OurResources.DeltaResources(invertedCost);
            foreach (var resType in invertedCost)
            {
                CollectedResourcesFlight.Start(_unit.gameObject, resType.Key, resType.Value);
            }

            PlayFunAnimation(_unit);
            
            Main.Instance.Session.Wishes.WishSuccess(_wishEntry);
            ShowRewardsOrFines(_wishEntry.UnitId, _wishEntry.RewardsList);
            Destroy(this);
        }

        public static AnimationData CreateFunAnimation(Unit unit, bool isNeedDebAnimation)
        {
            var animName = isNeedDebAnimation ? "deb" : "fun";
            var currentAnimation = unit.SkeletonAnimation.GetCurrentAnimationData();
            var wishAnimation = new AnimationData(animName, false);
            // After the one-shot animation the unit returns to what it was playing, or to IDLE
            // when nothing was playing or the current animation has this name, so the animation
            // never chains into itself.
            wishAnimation.Next = (currentAnimation != null && currentAnimation.Name != animName) ? currentAnimation : AnimationData.IDLE;
            wishAnimation.Essential = true;
            return wishAnimation;
        }

        public static void PlayFunAnimation(Unit unit)
        {
            if (unit.MustPlayWishAnimation())
            {
                // Unity's integer Range excludes its maximum, giving 1 to 99, so 10 of 99 values,
                // about 10%, choose the "deb" animation.
                var needDeb = UnityEngine.Random.Range(1, 100) <= 10;
                var wishAnimation = CreateFunAnimation(unit, needDeb);
                // Falls back to "fun" when the skeleton lacks the chosen animation.
                if (!unit.SkeletonAnimation.SkeletonHasAnimation(wishAnimation))
                    wishAnimation = CreateFunAnimation(unit, false);

                unit.SkeletonAnimation.SetAnimationImmediately(wishAnimation);
                unit.gameObject.AddComponent<DubFunAnimationComponent>();
            }
        }
        
        private void Fail()
        {
            if (_isSuccess || _isFailed)
                return;

            _isFailed = true;
            ShowRewardsOrFines(_wishEntry.UnitId, _wishEntry.FinesList);
            Destroy(this);
        }

        private static void ShowRewardsOrFines(int unitId, System.Collections.Generic.IList<Reward> rewardsOrFines)
        {
            // Looks the unit up by the entry's id instead of using _unit; a missing unit only logs
            // an error.
            var unit = Game.Instance.Location.Units.GetUnitById(unitId);

            if (unit != null)
            {
                RewardsManager.PlayEffects(unit.gameObject, rewardsOrFines);
            }
            else
            {
                Logger.Error($"unit with id {unitId} not found!");
            }
        }

        public void OnRandomEventStarted()
        {
            _underRandomEvent = true;
            ClickActivityHolderHelper.OnActivityHoldersChanged(_unit);
        }

        public void OnRandomEventFinished()
        {
            _underRandomEvent = false;
            ClickActivityHolderHelper.OnActivityHoldersChanged(_unit);
        }
    }
}
