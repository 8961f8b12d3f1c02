/*
 * Tracks spell grades for one upgrade room and runs at most one timed upgrade at a time.
 * StartUpgrade validates the spell, charges its price, records a portioned process and sends a
 * start request. UpdateGameTime completes the upgrade once no real time is left, and ForceUpgrade
 * charges diamonds for the base time left and completes it at once. Load and Save map the grade
 * table and the current upgrade to and from the room entry extension. Before-change listeners
 * recalculate the completed portion, offer methods raise grades up to a target room grade, and
 * each state change fires OnChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Checkers;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units;
using Sh.UnityUI.Dialogs.SpellFactories;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;

namespace Sh.Rooms.SpellFactory
{
    /// <summary>
    /// Pairs the spell being upgraded with the process that times it. Both fields are readonly, so
    /// starting or loading an upgrade creates a new record.
    /// </summary>
    public class SpellUpgradeRecord
    {
        public readonly int SpellId;
        public readonly RoomPortionedProcess Process;

        public SpellUpgradeRecord(int spellId, RoomPortionedProcess process)
        {
            SpellId = spellId;
            Process = process;
        }
    }
}

namespace Sh.Rooms.SpellFactory
{
    public class SpellUpgradeFactoryRoom : TimeDependedBehaviour, IRoomStateHolder, StateListeners.IAforeWorkerListener, StateListeners.IWorkerClothesListener, 
        ILocationFeaturesStateListener, Offers.Logic.IImprovableByOfferRoom
    {
        /// <summary>
        /// Feature types whose change needs a portion recalculation; GetTypesToListen returns this
        /// list.
        /// </summary>
        private static readonly List<Settings.LocationFeature.Types.FeatureType> DependentLocationFeatureTypes =
            new List<Settings.LocationFeature.Types.FeatureType>
            {
                Settings.LocationFeature.Types.FeatureType.SPELL_UPGRADE_TIME_REDUCTION
            };
        
        /// <summary>
        /// Fired after grades or the current upgrade change. The progress bar manager and the
        /// workers inactive state holder subscribe to it.
        /// </summary>
        public readonly LockableVoidEvent OnChanged = new LockableVoidEvent();

        /// <summary>
        /// Spells missing from this table count as grade 1 in GetSpellGrade.
        /// </summary>
        private readonly Dictionary<int, int> _spellIdToGrade = new Dictionary<int, int>();

        //server holds only record for one upgrade at a time
        private SpellUpgradeRecord _currentUpgrade;
        
        /// <summary>
        /// Workers feed the craft time reduction coefficient. If the room has none,
        /// InitWithRoomProto only logs and the field stays null.
        /// </summary>
        private WorkersContainer _workers; 
        private RoomBase _room;
        
        public Settings.Room BaseArticle { get { return _room.Room; } }
        public RoomBase Base { get { return _room; } }

        public bool IsUnderConstruction()
        {
            return _room.IsUnderConstruction();
        }

        protected override void Awake()
        {
            base.Awake();
            // At Awake there is no current upgrade yet, so the manager builds no bar until a later
            // OnChanged.
            gameObject.AddComponent<SpellUpgradeFactoryProgressBarManager>().Init(this);
        }

        public override void UpdateGameTime()
        {
            // Finish time is server time plus real time left, so this passes once the process
            // reports zero or less left.
            if (IsUpgradingNow() && GetRealFinishUpgradeTime() <= GameTime.ServerTime)
            {
                CompleteUpgrade();
            }
        }

        private void CompleteUpgrade()
        {
            if (!IsUpgradingNow())
            {
                Logger.Error("SpellUpgradeFactoryRoom CompleteUpgrade no upgrade");
                return;
            }

            int spellId = _currentUpgrade.SpellId;
            // Raises the grade by one from its current value, which defaults to 1; e.g. an
            // unlisted spell becomes grade 2.
            int grade = GetSpellGrade(spellId) + 1;
            _spellIdToGrade[spellId] = grade;
            _currentUpgrade = null;

            OnChanged.Call();
        }

        /// <summary>
        /// Returns 0 and logs an error when idle.
        /// </summary>
        public int GetRealFullUpgradeTime()
        {
            if (!IsUpgradingNow())
            {
                Logger.Error("SpellUpgradeFactoryRoom GetFullUpgradeTime no upgrade");
                return 0;
            }

            return _currentUpgrade.Process.GetRealFullTime();
        }
        
        /// <summary>
        /// Reads the time of the next grade after the stored one. The data supplier calls it while
        /// an upgrade runs, before CompleteUpgrade raises the grade.
        /// </summary>
        public int GetBaseSpellUpgradeTime(Spell spell)
        {
            var grade = spell.GetGrade(GetSpellGrade(spell.Id) + 1);
            return grade.UpgradeTime; 
        }

        private int GetRealFinishUpgradeTime()
        {
            return GameTime.ServerTime + GetRealLeftUpgradeTime();
        }

        /// <summary>
        /// Reads the record without a null check, so it needs an upgrade in progress;
        /// UpdateGameTime checks this first.
        /// </summary>
        public int GetRealLeftUpgradeTime()
        {
            return _currentUpgrade.Process.GetRealLeftTime();
        }

        /// <summary>
        /// Base time left, as opposed to real time left; the diamond price for forcing is computed
        /// from it.
        /// </summary>
        private int GetBaseLeftUpgradeTime()
        {
            return _currentUpgrade.Process.GetBaseLeftTime();
        }

        public bool IsUpgradingNow()
        {
            return _currentUpgrade != null;
        }

        public SpellUpgradeRecord GetCurrentUpgrade()
        {
            return _currentUpgrade;
        }
        
        /// <summary>
        /// Grades are replaced wholesale; the current upgrade is replaced too, and cleared when the
        /// entry has none.
        /// </summary>
        public void Load(ServerInteraction.RoomEntry roomEntry)
        {
            var ext = roomEntry.GetExtension<SpellUpgradeFactoryRoomEntry>(SpellUpgradeFactoryRoomEntry.Ext);

            _spellIdToGrade.Clear();
            foreach (var grade in ext.GradesList)
            {
                _spellIdToGrade[grade.Id] = grade.Grade;
            }

            if (ext.HasCurrentUpgrade)
            {
                // A new supplier bound to this room lets the rebuilt process read the base time
                // and reduction live from this instance.
                _currentUpgrade = new SpellUpgradeRecord(
                    ext.CurrentUpgrade.SpellId, RoomPortionedProcess.CreateFromServer(new PortionedProcessDataSupplier(this), ext.CurrentUpgrade.UpgradePortion));
            }
            else
            {
                _currentUpgrade = null;
            }
            
            OnChanged.Call();
        }
        
        public void Save(ServerInteraction.RoomEntry builder)
        {
            // The order of written grades follows dictionary enumeration, which is not guaranteed
            // to be stable.
            var out1 = new List<SpellUpgradeFactoryRoomEntry.Types.SpellGrade>();
            foreach (var kv in _spellIdToGrade)
            {
                out1.Add(new SpellUpgradeFactoryRoomEntry.Types.SpellGrade(kv.Key, kv.Value));
            }
            
            // Writes null for the current upgrade when idle, matching Load's HasCurrentUpgrade
            // branch.
            SpellUpgradeFactoryRoomEntry roomEntry =
                new SpellUpgradeFactoryRoomEntry(out1, !IsUpgradingNow() ? null :
                    new SpellUpgradeFactoryRoomEntry.Types.CurrentSpellUpgrade(_currentUpgrade.SpellId, _currentUpgrade.Process.Save()));
            builder.SetExtension (SpellUpgradeFactoryRoomEntry.Ext, roomEntry);
        }

        public void InitWithRoomProto(Settings.Room roomProto)
        {
            // RoomBase must be on the same game object; without it the method logs and stops
            // before firing OnChanged.
            _room = GetComponent<RoomBase>();
            if (_room == null)
            {
                Logger.Error("SpellFactory InitWithRoomProto no base room");
                return;
            }
            
            _workers = _room.GetWorkers();
            if (_workers == null)
            {
                Logger.Error("SpellFactory InitWithRoomProto no workers");
            }
            
            OnChanged.Call();
        }

        public int GetSpellGrade(Settings.Spell spell)
        {
            return GetSpellGrade(spell.Id);
        }

        public int GetSpellGrade(int spellId)
        {
            if (_spellIdToGrade.ContainsKey(spellId))
            {
                return _spellIdToGrade[spellId];
            }

            return 1;
        }

        /// <summary>
        /// The checks run in order: room idle, not under construction, spell known, spell belongs
        /// to this room, a next grade exists, spell unlocked. Each failure logs and returns before
        /// anything is charged.
        /// </summary>
        public void StartUpgrade(int spellId)
        {
            if (IsUpgradingNow())
            {
                Logger.Error("SpellUpgradeFactory StartUpgrade already upgrading");
                
                return;
            }

            if (_room.IsUnderConstruction())
            {
                Logger.Error("SpellUpgradeFactory StartUpgrade room is under construction");
                
                return;
            }

            var spell = DataHelper.Spells.GetSpell(spellId);
            if (spell == null)
            {
                Logger.Error("SpellUpgradeFactory StartUpgrade no spell " + spellId);
                return;
            }

            // Only spells whose upgrade room id matches this room's article can be upgraded here.
            if (spell.UpgradeRoomId != _room.Room.Id)
            {
                Logger.Error("SpellUpgradeFactory StartUpgrade spell " + spellId + " wrong room");
                return;
            }
            
            // The next grade is current plus one; e.g. a spell at grade 1 needs a grade 2 entry.
            if (!spell.HasGrade (GetSpellGrade(spellId) + 1)) {
                Logger.Error("SpellUpgradeFactory StartUpgrade spell " + spellId + " is at maximum grade");
                return;
            }
            
            if (!IsSpellUnlockedForUpgrade(spell)) {
                Logger.Error("SpellUpgradeFactory StartUpgrade spell " + spellId + " wrong room grade");
                return;
            }

            var grade = spell.GetGrade(GetSpellGrade(spellId) + 1);
            var price = ResourcesCollection.CreateFromData(grade.UpgradePrice);

            // The lambda given here reopens the upgrade dialog for this room. The one given to
            // CheckAndShowDialog retries StartUpgrade with the same id, which reruns every check.
            // A false result stops before any charge.
            CheckerCase c = CheckerCaseFactory.CreateForHasEnoughResources (price, () => {
                Main.Instance.GuiManager.ShowDialog<SpellUpgradeFactoryDialog> ().Init (this);
            });
            if (!ComplexChecker.CheckAndShowDialog (c, () => {
                StartUpgrade (spellId);
            })) {
                return;
            }

            // The price is deducted locally before the process starts from now and the start
            // request is sent.
            Game.Instance.Location.OurResources.DeltaResources(price.Invert());
            
            _currentUpgrade = new SpellUpgradeRecord(
                spellId, RoomPortionedProcess.StartFromNow(new PortionedProcessDataSupplier(this)));

            ExtendedGameRequest<StartSpellProductionOrUpgradeRequest> request = new ExtendedGameRequest<StartSpellProductionOrUpgradeRequest>(BaseRequest.Types.Type.START_SPELL_UPGRADE,
                StartSpellProductionOrUpgradeRequest.Cmd, new StartSpellProductionOrUpgradeRequest(_room.Id, spellId));
            ServerConnector.Instance.Send(request);

            OnChanged.Call();
        }
        
        public bool SpellHasNextGrade(Spell spell)
        {
            return spell.HasGrade(GetSpellGrade(spell) + 1);
        }
        
        /// <summary>
        /// Needs three things: a next grade, the spell unlocked in its production room in this
        /// location, and this room's grade at or above the next grade's required room grade. E.g. a
        /// next grade that needs room grade 3 fails in a grade 2 room.
        /// </summary>
        public bool IsSpellUnlockedForUpgrade (Spell spell)
        {
            int spellGrade = GetSpellGrade(spell);
            if (!spell.HasGrade(spellGrade + 1)) {
                Logger.Error("IsSpellUnlockedForUpgrade no next grade");
                return false;
            }
            if (!IsSpellUnlockedInProductionRoom(spell)) {
                return false;
            }
            var grade = spell.GetGrade(GetSpellGrade(spell) + 1);
            return grade.UpgradeRoomGrade <= _room.Room.Grade;
        }
        
        /// <summary>
        /// Returns an empty string when the spell is unlocked or the factory room article is
        /// missing. Otherwise it names the production room to upgrade or the room grade needed.
        /// </summary>
        public string GetSpellLockedReason (Spell spell)
        {
            if (IsSpellUnlockedForUpgrade (spell)) {
                Logger.Warning("GetSpellLockedReason spell is unlocked");
                return string.Empty;
            }
            if (!IsSpellUnlockedInProductionRoom (spell)) {
                var spellFactoryRoom = DataHelper.GetRoomAnySizeAndGrade(spell.FactoryRoomId);
                if (spellFactoryRoom == null) {
                    Logger.Warning("no factory room article with id " + spell.FactoryRoomId);
                    return string.Empty;
                }
                return Localization.Get("LID.SpellUpgradeFactoryDialog.UpgradeProductionRoom", 
                    Localization.Get(spellFactoryRoom.Name));
            }
            
            var grade = spell.GetGrade(GetSpellGrade(spell) + 1);
            return Localization.Get("LID.SpellUpgradeFactoryDialog.NeedRoomGradeX", grade.UpgradeRoomGrade);
        }
        
        public bool IsSpellUnlockedInProductionRoom(Spell spell)
        {
            if (Game.Instance == null) {
                Logger.Error("SpellIsUnlockedInProductionRoom no game");
                return false;
            }
            var productionRoom = GetProductionRoomInLocation(spell);
            if (productionRoom == null) {
                return false;
            }
            return productionRoom.IsSpellUnlockedForProduction(spell);
        }

        private SpellFactoryRoom GetProductionRoomInLocation (Spell spell)
        {
            // Takes the first room in the location whose article id equals the spell's factory
            // room id. It returns null when none matches, and otherwise returns its spell factory
            // component, which may be null after an error log.
            var roomBase = Game.Instance.Location.Rooms.FirstOrDefault((room) =>
                room.Room.Id == spell.FactoryRoomId);
            if (roomBase == null) {
                return null;
            }
            if (roomBase.GetSpellFactory() == null) {
                Logger.Error("GetProductionRoom room with id " + spell.FactoryRoomId + " is not spellFactory");
            }
            return roomBase.GetSpellFactory();
        }

        public int GetDiamondsToForce()
        {
            if (!IsUpgradingNow())
            {
                Logger.Error("SpellUpgradeFactory GetDiamondsToForce no upgrade");
                return 0;
            }

            // Prices the base time left under the spell upgrade process type.
            int leftTimeSeconds = GetBaseLeftUpgradeTime();
            return MoneyUtils.GetDiamondsToForce(leftTimeSeconds, ProcessTimeCost.Types.ProcessType.SPELL_UPGRADE_PROCESS);
        }
        
        public void ForceUpgrade()
        {
            if (!IsUpgradingNow())
            {
                Logger.Error("SpellUpgradeFactory ForceUpgrade no upgrade");
                
                return;
            }

            // Read before CompleteUpgrade clears the record, so the request can still carry the
            // skipped seconds.
            int leftTimeSeconds = GetBaseLeftUpgradeTime(); 
            int diamondsCount = GetDiamondsToForce();
            ResourcesCollection diamonds = new ResourcesCollection (ResourceType.DIAMOND, diamondsCount);

            CheckerCase c = CheckerCaseFactory.CreateForHasEnoughResources(diamonds, () => {
                Main.Instance.GuiManager.ShowDialog<SpellUpgradeFactoryDialog> ().Init (this);
            });
            
            // Passes itself as the retry, so a confirmed purchase reruns the whole force,
            // including the price lookup.
            if (!ComplexChecker.CheckAndShowDialog (c, ForceUpgrade)) {
                return;
            }
            Game.Instance.Location.OurResources.DeltaResources(diamonds.Invert());

            // Completes locally first, then sends the diamonds spent and the seconds skipped.
            CompleteUpgrade();

            ExtendedGameRequest<ForceSpellUpgradeRequest> request = new ExtendedGameRequest<ForceSpellUpgradeRequest>(BaseRequest.Types.Type.FORCE_SPELL_UPGRADE,
                ForceSpellUpgradeRequest.Cmd, new ForceSpellUpgradeRequest(_room.Id, diamondsCount, leftTimeSeconds));
            ServerConnector.Instance.Send(request);
        }


        #region Changes in progress & bonus

        public void OnAddWorkerAfore(Unit unit)
        {
            RecalculateCompletedPortionIfNeeded();
        }

        public void OnRemoveWorkerAfore(Unit unit)
        {
            RecalculateCompletedPortionIfNeeded();
        }
        
        public void OnBeforeClothesChanged(Unit unit)
        {
            RecalculateCompletedPortionIfNeeded();
        }

        public void OnAfterClothesChanged(Unit unit)
        {
        }
        
        /// <summary>
        /// Runs only from the before-change hooks, so the portion is recalculated while the old
        /// workers, clothes and features still apply. The after hooks do nothing.
        /// </summary>
        private void RecalculateCompletedPortionIfNeeded()
        {
            if (IsUpgradingNow())
            {
                _currentUpgrade.Process.RecalculateCompletedPortion();
            }
        }

        public IList<Settings.LocationFeature.Types.FeatureType> GetTypesToListen()
        {
            return DependentLocationFeatureTypes;
        }

        public void OnBeforeFeatureChange()
        {
            RecalculateCompletedPortionIfNeeded();
        }

        public void OnFeatureChanged()
        {
        }

        public void OnFeatureLoaded()
        {
        }

        /// <summary>
        /// Gives the process live inputs from the owning room: the base time of the current spell's
        /// next grade, and the reduction coefficient.
        /// </summary>
        private class PortionedProcessDataSupplier : RoomPortionedProcess.IDataSupplier
        {
            private readonly SpellUpgradeFactoryRoom _holder;

            public PortionedProcessDataSupplier(SpellUpgradeFactoryRoom holder)
            {
                _holder = holder;
            }

            public int GetBaseTime()
            {
                // Looks up the current upgrade's spell on every call, so it needs a current
                // record.
                var spell = DataHelper.Spells.GetSpell(_holder._currentUpgrade.SpellId);
                return _holder.GetBaseSpellUpgradeTime(spell);
            }

            public double GetReductionCoefficient()
            {
                // Sums the workers' craft bonus with the integrated feature reduction when the
                // session has that feature; e.g. 0.1 plus 0.2 gives 0.3.
                double reductionCoefficient = BonusCoefficientManager.CalculateCraftTimeReductionCoefficient(_holder._workers);

                if (Main.Instance.Session.Features.HasFeature(Settings.LocationFeature.Types.FeatureType.SPELL_UPGRADE_TIME_REDUCTION))
                {
                    var integrator = Main.Instance.Session.Features.GetFeature<TimeReductionFeatureIntegrator>(
                        Settings.LocationFeature.Types.FeatureType.SPELL_UPGRADE_TIME_REDUCTION);
                    reductionCoefficient += integrator.GetIntegratedTimeReduction();
                }

                return reductionCoefficient;
            }
        }
        #endregion
        
        #region OfferSystem

        public void ImproveContent(int targetRoomGrade)
        {
            if (IsUpgradingNow()) {
                int spellId = _currentUpgrade.SpellId;
                Spell spell = DataHelper.Spells.GetSpell(spellId);
                int spellGrade = GetSpellGrade(spell);
                // A running upgrade finishes at once if its next grade is allowed at the target
                // room grade. CompleteUpgrade raises that grade before the loop below reads it.
                if (spell.GetGrade(spellGrade + 1).UpgradeRoomGrade <= targetRoomGrade) {
                    CompleteUpgrade();
                }
            }
            
            var availableSpells = DataHelper.Spells.GetSpellsForUpgradeFactory(BaseArticle.Id);
            foreach (var spell in availableSpells)
            {
                // Walks grades upward from the current one and stops at the first grade that needs
                // a higher room grade. E.g. grade 1 with grades 2 and 3 needing room grades 1 and
                // 4, at target 2, ends at grade 2.
                for (int i = GetSpellGrade(spell); spell.HasGrade(i + 1); ++i) {
                    var grade = spell.GetGrade(i + 1);
                    if (grade.UpgradeRoomGrade <= targetRoomGrade)
                    {
                        _spellIdToGrade[spell.Id] = i + 1;
                    } else {
                        break;
                    }
                }
            }
            OnChanged.Call();
        }
        
        public IEnumerable<Offers.Logic.IImprovableByOfferRoomContent> GetContentImproves(int targetGrade)
        {
            var result = new List<SpellUpgradeFactoryImprovableContent>();
            var availableSpells = DataHelper.Spells.GetSpellsForUpgradeFactory(BaseArticle.Id);
            foreach (var spell in availableSpells)
            {
                int spellGrade = GetSpellGrade(spell);

                // Same walk as ImproveContent without writing; i ends at the highest reachable
                // grade. A spell is listed only if it would gain at least one grade.
                int i = spellGrade;
                for (; spell.HasGrade(i + 1); ++i) {
                    var grade = spell.GetGrade(i + 1);
                    if (grade.UpgradeRoomGrade > targetGrade)
                    {
                        break;
                    }
                }
                
                if (i > spellGrade) {
                    result.Add(new SpellUpgradeFactoryImprovableContent(spell, spellGrade, i));
                }
            }
            
            // Sorted with the dialog's spell order before being exposed as the interface type.
            result.Sort (SpellUpgradeFactoryImprovableContent.Sort);
            
            return result.Cast<Offers.Logic.IImprovableByOfferRoomContent>();
        }

        #endregion
    }
}
