/*
 * Represents one resident of a location as a Unity component that owns its gameplay parts and the
 * GUI shown above its head. Awake builds every part, after which LoadMainData sets identity fields
 * and Load fills equipment, work and state-holder components from the same server UnitEntry,
 * ending with a visual refresh. Potential moves forward along the global settings list one step at
 * a time, and each change marks the visuals dirty. Training and breeding timers are created lazily
 * in the GUI container and removed through it, and OnDestroy clears that container.
 */
using System.Linq;
using Sh.Animations;
using Sh.Rooms.HelpingComponents;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.LocationObjectsElements;
using Sh.Units.Stats;
using UnityEngine;

namespace Sh.Units
{
    /// <summary>
    /// A resident of the location. Awake gives it its parts (stats, equipment, work, movement,
    /// skeleton and the GUI above its head), so a bare AddComponent already makes a unit that can
    /// be shown; LoadMainData and Load fill it from the server's entry.
    /// </summary>
    public class Unit : MonoBehaviour, IPhotographable
    {
        /// <summary>
        /// Used unscaled for the follower's local position, since a child inherits the unit's
        /// scale, and multiplied by localScale.y in GetHeadPos. With scale 0.5, the head point is
        /// 0.8 above the unit's position.
        /// </summary>
        private const float HeadHeight = 1.6f;
        /// <summary>
        /// Passed to UnitPhrase.ShowText as the display time of a random phrase.
        /// </summary>
        private const float PhraseDuration = 3f;

        private UnitStats _stats;
        private Worker _worker;
        private UnitMovement _movement;
        private UnitEquipmentContainer _equipment;
        private UnitDefaultEquipmentContainer _defaultEquipment;
        private UnitAccessoriesSlots _accessories;
        /// <summary>
        /// Set from outside through SetChildhoodComponent rather than looked up with GetComponent,
        /// unlike the heal and pregnancy getters.
        /// </summary>
        private ChildhoodComponent _childhood;
        private Transform _skeletonFollower;
        /// <summary>
        /// Null means no training timer is shown; AddTrainTimer and RemoveTrainTimer keep this
        /// field in step with GuiContainer.
        /// </summary>
        private UnitTrainTime _trainTimer;
        private UnitsBreedingTime _breedingTimer;
        private bool _inactive;
        /// <summary>
        /// Once set, nothing in this class clears it, so IsChild stays true for this object.
        /// </summary>
        private bool _notBornChild;

        public int Id { get; private set; }
        public string UnitName { get; set; }
        public Sex Sex { get; set; }
        public bool InQueue { get; set; }
        public UnitEntry.Types.QueueState QueueState { get; private set; }
        public UnitEntry.Types.PregnancyCooldown PregnancyCooldown { get; set; }
        public Potential Potential { get; private set; }
        public TrainUnitInfo TrainInfo { get; private set; }
        public UnitVisualController VisualController { get; private set; }
        public SkeletonAnimationComponent SkeletonAnimation { get; private set; }
        public UnitGuiContainer GuiContainer { get; private set; }

        public bool ShowWeapon
        {
            get { return VisualController.ShowWeapon; }
            set { VisualController.ShowWeapon = value; }
        }

        protected void Awake()
        {
            // The order matters: VisualController must exist before its skeleton component is
            // fetched, and ShowWeapon and OnStatsChanged rely on VisualController, so they work
            // only after Awake.
            _stats = new UnitStats(DataHelper.StatData);
            _worker = new Worker(this);
            _movement = new UnitMovement(this);
            _equipment = new UnitEquipmentContainer(this);
            _defaultEquipment = new UnitDefaultEquipmentContainer();
            _accessories = new UnitAccessoriesSlots(this);
            VisualController = gameObject.AddComponent<UnitVisualController>();
            SkeletonAnimation = VisualController.GetSkeletonAnimationComponent();
            gameObject.AddComponent<FunAnimationController>();
            GuiContainer = new UnitGuiContainer(this);
            TrainInfo = new TrainUnitInfo(this);
        }

        /// <summary>
        /// Who the unit is: id, name, sex, potential, queue and breeding state, default clothes.
        /// </summary>
        public void LoadMainData(UnitEntry entry)
        {
            Id = entry.Id;
            UnitName = entry.Name;
            Sex = entry.Sex;
            // The server reports acceptance, so a unit not yet accepted counts as still waiting in
            // the queue.
            InQueue = !entry.Accepted;
            QueueState = entry.QueueState;
            PregnancyCooldown = entry.PregnancyCooldown;
            // An unknown potential id leaves Potential null, which also makes GetNextPotential
            // return null.
            Potential = DataHelper.HasPotential(entry.PotentialId) ? DataHelper.GetPotential(entry.PotentialId) : null;
            // Cleared first so that loading again replaces the default clothes instead of
            // appending duplicates.
            _defaultEquipment.Clear();
            foreach (EquipmentEntry equipment in entry.BaseEquipmentsList)
            {
                _defaultEquipment.Add(equipment.EquipmentId, equipment.TierId);
            }
        }

        /// <summary>
        /// What the unit has and does: equipment, accessory slots, its work place and the state of
        /// each of its state holders (childhood, healing...).
        /// </summary>
        public void Load(UnitEntry entry)
        {
            _equipment.Load(entry);
            _accessories.Load(entry);
            _worker.Load(entry);
            // Holders are found when this runs, so only components already attached to the object
            // receive the entry.
            foreach (IUnitStateHolder holder in GetComponents<IUnitStateHolder>())
            {
                holder.Load(entry);
            }
            // Marked dirty once, after all parts have been updated from the entry.
            VisualController.SetDirty();
        }

        public UnitStats GetStats()
        {
            return _stats;
        }

        public Worker GetWorker()
        {
            return _worker;
        }

        public UnitMovement GetMovement()
        {
            return _movement;
        }

        public UnitEquipmentContainer GetEquipmentContainer()
        {
            return _equipment;
        }

        public UnitDefaultEquipmentContainer GetDefaultEquipmentContainer()
        {
            return _defaultEquipment;
        }

        public UnitAccessoriesSlots GetAccessories()
        {
            return _accessories;
        }

        public HealUnitComponent GetHealComponent()
        {
            return GetComponent<HealUnitComponent>();
        }

        public PregnancyComponent GetPregnancy()
        {
            return GetComponent<PregnancyComponent>();
        }

        public ChildhoodComponent GetChildhood()
        {
            return _childhood;
        }

        public void SetChildhoodComponent(ChildhoodComponent childhood)
        {
            _childhood = childhood;
        }

        /// <summary>
        /// A child ready to be born is shown as a child before any childhood state exists.
        /// </summary>
        public void SetNotBornChild()
        {
            _notBornChild = true;
        }

        public bool IsChild()
        {
            // A not-born flag wins; otherwise a unit is a child only while a childhood component
            // exists and reports StillChild.
            return _notBornChild || (_childhood != null && _childhood.StillChild());
        }

        public bool IsPregnant()
        {
            return GetPregnancy() != null;
        }

        public bool IsBreedingAvailable()
        {
            // No cooldown means available. With StartTime 100 and Duration 50, the unit is
            // available from ServerTime 150 on, because the comparison is inclusive.
            return PregnancyCooldown == null ||
                   PregnancyCooldown.StartTime + PregnancyCooldown.Duration <= GameTime.ServerTime;
        }

        public bool IsTraining()
        {
            return _worker.CurrentWorkingRoomTypeIs(Sh.Settings.Room.Types.Type.TRAINING);
        }

        public void SetInactive(bool inactive)
        {
            // Repeating the current value does nothing; on a change, movement is re-planned only
            // for a unit that is working.
            if (_inactive == inactive)
                return;
            _inactive = inactive;
            if (_worker.Working)
                _movement.Move();
        }

        public bool IsInactive()
        {
            return _inactive;
        }

        public void OnStatsChanged()
        {
            VisualController.SetDirty();
        }

        /// <summary>
        /// Part of the craft time this unit saves as a worker.
        /// </summary>
        public float GetCraftTimeReduction()
        {
            return BonusCoefficientManager.CalclulateCraftTimeReductionCoefficientForDisplay(this);
        }

        public Potential GetNextPotential()
        {
            var potentials = DataHelper.GlobalSettings.PotentialsList;
            // When Potential is null the predicate never matches, so index is -1 and the result is
            // null. With list [A, B, C], B gives C, and C gives null because 3 is not less than
            // the count of 3.
            int index = potentials.ToList().FindIndex(potential => Potential != null && potential.Id == Potential.Id);
            return index >= 0 && index + 1 < potentials.Count ? potentials[index + 1] : null;
        }

        public bool CanIncreasePotential()
        {
            return GetNextPotential() != null;
        }

        public void IncreasePotential()
        {
            Potential next = GetNextPotential();
            if (next != null)
                SetPotential(next);
        }

        public void SetPotential(Potential potential)
        {
            Potential = potential;
            OnStatsChanged();
        }

        /// <summary>
        /// A living room unit with a breeding partner plays its breeding, not a wish animation.
        /// </summary>
        public bool MustPlayWishAnimation()
        {
            var livingRoomAi = GetComponent<UnitLivingRoomWorkAi>();
            return livingRoomAi == null || livingRoomAi.MustPlayWishAnimation();
        }

        /// <summary>
        /// A short remark of the unit (LID.UnitPhrase.1, .2, ... as far as the localization has
        /// them) in its bubble for a few seconds; nothing when there are none or a wish is shown.
        /// </summary>
        public void ShowRandomPhrase()
        {
            int count = 0;
            // Counts consecutive keys from 1 and stops at the first gap, so with keys 1, 2 and 4
            // the count is 2 and key 4 is never picked.
            while (Localization.HasLocalization("LID.UnitPhrase." + (count + 1)))
            {
                count++;
            }
            // A wish already speaks in the bubble.
            if (count == 0 || GetComponent<WishComponent>() != null)
            {
                return;
            }

            UnitPhrase phrase = GetComponent<UnitPhrase>();
            // One UnitPhrase is reused per unit, so a new phrase goes through the same component
            // instead of stacking another.
            if (phrase == null) phrase = gameObject.AddComponent<UnitPhrase>();
            // Random.Range with int bounds excludes the upper bound, so the pick lies from 1 to
            // count inclusive.
            phrase.ShowText(Localization.Get("LID.UnitPhrase." + Random.Range(1, count + 1)), PhraseDuration);
        }

        public Vector3 GetHeadPos()
        {
            // The offset scales only with the unit's own y scale, so it ignores any parent scale.
            return transform.position + new Vector3(0f, HeadHeight * transform.localScale.y, 0f);
        }

        /// <summary>
        /// A point kept over the unit's head; selection and the GUI above the head follow it.
        /// </summary>
        public Transform GetSkeletonFollower()
        {
            // Created on first request as a child object with the fixed head offset.
            if (_skeletonFollower == null)
            {
                _skeletonFollower = new GameObject("SkeletonFollower").transform;
                // Passing false keeps local coordinates, so ResetSkeletonFollower's localPosition
                // applies directly.
                _skeletonFollower.SetParent(transform, false);
                ResetSkeletonFollower();
            }
            return _skeletonFollower;
        }

        public void ResetSkeletonFollower()
        {
            // Does nothing before the follower has been created.
            if (_skeletonFollower != null)
                _skeletonFollower.localPosition = new Vector3(0f, HeadHeight, 0f);
        }

        public bool CanShowTrainTimer()
        {
            // Shown only on the player's normal location, for a unit working in a training room
            // that the room can train and whose training is unfinished.
            return Game.IsOurNormalLocation() && IsTraining() && TrainInfo.CanTrainUnitInRoom() && !TrainInfo.TrainCompleted();
        }

        public void AddTrainTimer(bool animated)
        {
            // Calling again reuses the existing timer but still refreshes the time left.
            if (_trainTimer == null)
                _trainTimer = GuiContainer.AddTimer<UnitTrainTime>(animated);
            _trainTimer.SetTime(TrainInfo.GetLeftTime());
        }

        public UnitTrainTime GetTrainTimer()
        {
            return _trainTimer;
        }

        public void RemoveTrainTimer()
        {
            if (_trainTimer == null)
                return;
            GuiContainer.RemoveTimer(_trainTimer);
            _trainTimer = null;
        }

        public bool CanShowBreedingTimer()
        {
            // Female and not pregnant on the player's normal location; cooldown is not checked
            // here.
            return Game.IsOurNormalLocation() && Sex == Sex.FEMALE && !IsPregnant();
        }

        public bool HasBreedingTimer()
        {
            return _breedingTimer != null;
        }

        public void AddBreedingTimer()
        {
            // Always added animated, and unlike AddTrainTimer it sets no time here.
            if (_breedingTimer == null)
                _breedingTimer = GuiContainer.AddTimer<UnitsBreedingTime>(true);
        }

        public UnitsBreedingTime GetBreedingTimer()
        {
            return _breedingTimer;
        }

        public void RemoveBreedingTimer()
        {
            if (_breedingTimer == null)
                return;
            GuiContainer.RemoveTimer(_breedingTimer);
            _breedingTimer = null;
        }

        protected void OnDestroy()
        {
            // Timer fields are not reset here; the container is cleared when the unit's object is
            // destroyed.
            GuiContainer.Clear();
        }
    }
}
