/*
 * Tracks a spell-producing room on the client: a queue of spell ids waiting to be made, stacks of
 * finished spells, and battle slots indexed from zero up to the article's slot count. The spell at
 * the head of the queue is timed by a RoomPortionedProcess, which gets its base time and reduction
 * coefficient from the nested supplier. A new process is started whenever the head changes. Each
 * player action (start, force, cancel, slot placement, swap) checks its input, updates local lists
 * and resources, sends a matching server request and raises change events for the UI.
 * InitWithRoomProto must run before anything that reads the article or the base room, and Load and
 * Save convert the state to and from the room entry extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Checkers;
using Sh.ServerInteraction;
using Sh.Rooms.StateListeners;
using Sh.Settings;
using Sh.UnityUI.Dialogs.SpellFactories;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;
using UnityEngine;
using Log = Sh.Utils.Log;

namespace Sh.Rooms.SpellFactory
{
    /// <summary>
    /// Besides the production queue and battle slots, this component listens for worker, clothing
    /// and location-feature changes, all of which can change how fast the current spell is made.
    /// </summary>
    public class SpellFactoryRoom : TimeDependedBehaviour, IRoomStateHolder, IAforeWorkerListener, IWorkerClothesListener, ILocationFeaturesStateListener
    {
        /// <summary>
        /// Returned by GetTypesToListen, so the room is told about changes to the one feature that
        /// GetReductionCoefficient reads.
        /// </summary>
        private static readonly List<LocationFeature.Types.FeatureType> DependedLocationFeatureTypes = new List<LocationFeature.Types.FeatureType>
        {
            LocationFeature.Types.FeatureType.SPELL_PRODUCTION_TIME_REDUCTION
        };

        #region Delegates

        /// <summary>
        /// Raised with the index of a battle slot whose content changed; SwitchSpellSlots raises it
        /// once for each of its two indexes.
        /// </summary>
        public delegate void BattleSlotChangedDelgate(int slotIndex);

        /// <summary>
        /// added is true with the index of the newly appended entry, and false with the index that
        /// was removed; CompleteProduction always reports index 0.
        /// </summary>
        public delegate void QueueChangedDelegate(bool added, int index);

        public delegate void ReadySpellsChangedDelegate();
        #endregion

        #region Portioned process data supplier

        /// <summary>
        /// Gives the production timer its inputs. The values are read from the room's live state,
        /// so they follow whatever spell is currently first in the queue.
        /// </summary>
        private class PortionedProcessDataSupplier : RoomPortionedProcess.IDataSupplier
        {
            private readonly SpellFactoryRoom _holder;

            public PortionedProcessDataSupplier(SpellFactoryRoom holder)
            {
                _holder = holder;
            }

            /// <summary>
            /// Uses _queue[0], so it is only meaningful while the queue is not empty.
            /// </summary>
            public int GetBaseTime()
            {
                return _holder.GetBaseSpellProductionTime(_holder._queue[0]);
            }

            /// <summary>
            /// Adds the worker-based craft-time reduction and, when the location has the reduction
            /// feature, that feature's integrated reduction. For example, 0.1 from workers plus
            /// 0.05 from the feature gives 0.15.
            /// </summary>
            public double GetReductionCoefficient()
            {
                var result = BonusCoefficientManager.CalculateCraftTimeReductionCoefficient(_holder._workers);

                if (Main.Instance.Session.Features.HasFeature(LocationFeature.Types.FeatureType.SPELL_PRODUCTION_TIME_REDUCTION))
                {
                    var reductionFeature = Main.Instance.Session.Features.GetFeature<TimeReductionFeatureIntegrator>(LocationFeature.Types.FeatureType.SPELL_PRODUCTION_TIME_REDUCTION);
                    result += reductionFeature.GetIntegratedTimeReduction();
                }

                return result;
            }
        }

        #endregion

        #region State

        /// <summary>
        /// Set by InitWithRoomProto; supplies Capacity and BattleSlotsCount, so slot checks and
        /// capacity queries need it set first.
        /// </summary>
        private SpellFactoryArticle _article;

        /// <summary>
        /// Timer for the spell at _queue[0]. It is replaced when the head of the queue changes and
        /// set to null by the completion and force paths once the queue empties. Most readers check
        /// HasProduction first rather than testing this field for null.
        /// </summary>
        private RoomPortionedProcess _productionPortion;
        /// <summary>
        /// Finished spells not placed in a slot. AddSpellToReady and AddSpellFromReward add to an
        /// existing stack of the same id rather than adding a second one.
        /// </summary>
        private readonly List<SpellStack> _readySpells = new List<SpellStack>();
        /// <summary>
        /// Spell ids in production order; only index 0 is being timed, and every entry counts
        /// toward used storage space.
        /// </summary>
        private readonly List<int> _queue = new List<int>();
        /// <summary>
        /// Occupied battle slots in no particular order. PlaceSpellToSlot removes a slot's previous
        /// occupant before adding the new one.
        /// </summary>
        private readonly List<SpellSlot> _slots = new List<SpellSlot>();
        /// <summary>
        /// Worker set passed to the bonus calculator for the craft-time reduction; taken from the
        /// base room in InitWithRoomProto.
        /// </summary>
        private WorkersContainer _workers;

        #endregion

        #region Events

        public event Action ArticleChanged;

        public event BattleSlotChangedDelgate BattleSlotChanged;

        public event QueueChangedDelegate QueueChanged;

        public event ReadySpellsChangedDelegate ReadySpellsChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Reads through _room, so it can only be used after InitWithRoomProto has found a
        /// RoomBase.
        /// </summary>
        public Settings.Room BaseArticle
        {
            get { return _room.Room; }
        }

        public SpellFactoryArticle Article
        {
            get { return _article; }
        }

        private RoomBase _room;

        public RoomBase Base
        {
            get { return _room; }
        }

        #endregion

        #region Unity interface

        /// <summary>
        /// Adds a progress-bar manager to this GameObject and hands it this room so it can
        /// subscribe to the room's state.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            gameObject.AddComponent<SpellFactoryProgressBarManager>().Init(this);
        }

        #endregion

        #region Public interface

        /// <summary>
        /// Cast is lazy, so enumerating the result later reflects the list as it is at that time.
        /// </summary>
        public IEnumerable<ISpellStack> GetReadySpells()
        {
            return _readySpells.Cast<ISpellStack>();
        }

        public IEnumerable<SpellSlot> GetSlots()
        {
            return _slots;
        }

        /// <summary>
        /// Totals spells by id across occupied slots, each counting as one, and the ready stacks;
        /// queued spells are not included. For example, two slots holding spell 5 plus a ready
        /// stack of (5, 3) give one stack (5, 5). Slots with a non-positive SpellId are skipped.
        /// </summary>
        public IList<ISpellStack> GetAllProducedSpells()
        {
            var d = new Dictionary<int, SpellStack>();
            foreach (var slot in _slots)
            {
                if (slot.SpellId <= 0)
                {
                    continue;
                }

                SpellStack stack;
                if (d.ContainsKey(slot.SpellId))
                {
                    stack = d[slot.SpellId];
                }
                else
                {
                    stack = new SpellStack(slot.SpellId, 0);
                    d[slot.SpellId] = stack;
                }
                stack.IncreaseCount();
            }

            foreach (var stack in GetReadySpells())
            {
                SpellStack s;
                if (d.ContainsKey(stack.SpellId))
                {
                    s = d[stack.SpellId];
                }
                else
                {
                    s = new SpellStack(stack.SpellId, 0);
                    d[stack.SpellId] = s;
                }
                for (var i = 0; i < stack.Count; i++)
                {
                    s.IncreaseCount();
                }
            }

            return d.Values.Cast<ISpellStack>().ToList();
        }

        /// <summary>
        /// Rebuilds the full totals on every call and returns 0 when the spell is neither slotted
        /// nor ready.
        /// </summary>
        public int GetProducedSpellCount(int spellId)
        {
            var all = GetAllProducedSpells();
            var stack = all.FirstOrDefault(e => e.SpellId == spellId);

            return stack == null ? 0 : stack.Count;
        }

        /// <summary>
        /// Read-only wrapper over the live queue, so callers see later changes but cannot change
        /// it.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<int> GetQueue()
        {
            return _queue.AsReadOnly();
        }

        /// <summary>
        /// The finish time is the remaining time plus now, so the test passes once the remaining
        /// time reaches zero or less. At most one spell completes per call, and the next spell's
        /// timer starts from now.
        /// </summary>
        public override void UpdateGameTime()
        {
            if (HasProduction() && GetProductionFinishTime() <= GameTime.ServerTime)
            {
                CompleteProduction();
            }
        }

        /// <summary>
        /// The ready stack is updated, and ReadySpellsChanged raised, before the spell leaves the
        /// queue. The new timer is created only after RemoveAt, so the supplier reads the new head.
        /// </summary>
        private void CompleteProduction()
        {
            if (!HasProduction())
            {
                Log.Logger.Error("SpellFactory CompleteProduction no production");
                return;
            }

            var spellId = _queue[0];
            AddSpellToReady(spellId, true);
            _queue.RemoveAt(0);

            _productionPortion = _queue.Count > 0
                ? RoomPortionedProcess.StartFromNow(new PortionedProcessDataSupplier(this))
                : null;

            if (QueueChanged != null)
            {
                QueueChanged(false, 0);
            }
        }

        /// <summary>
        /// Starts a new stack with a count of 1 or increments the existing one. PlaceSpellToSlot
        /// passes false because it raises ReadySpellsChanged itself once its slot update is done.
        /// </summary>
        private void AddSpellToReady(int spellId, bool dispatchEvent)
        {
            var readySpell = _readySpells.FirstOrDefault(stack => stack.SpellId == spellId);

            if (readySpell == null)
            {
                readySpell = new SpellStack(spellId, 1);
                _readySpells.Add(readySpell);
            }
            else
            {
                readySpell.IncreaseCount();
            }

            if (dispatchEvent && ReadySpellsChanged != null)
            {
                ReadySpellsChanged();
            }
        }

        /// <summary>
        /// Logs an error and returns 0 when nothing is in production.
        /// </summary>
        public int GetFirstSpellRealFullProductionTime()
        {
            if (!HasProduction())
            {
                Log.Logger.Error("SpellFactory GetFirstSpellFullProductionTime no production");
                return 0;
            }

            return _productionPortion.GetRealFullTime();
        }

        /// <summary>
        /// Production time of the spell at the grade reported by its upgrade room, before any
        /// worker or feature reduction.
        /// </summary>
        public int GetBaseSpellProductionTime(Spell spell)
        {
            var grade = GetSpellGrade(spell);
            var gradeData = spell.GetGrade(grade);

            return gradeData.ProductionTime;
        }

        private int GetBaseSpellProductionTime(int spellId)
        {
            return GetBaseSpellProductionTime(DataHelper.Spells.GetSpell(spellId));
        }

        /// <summary>
        /// Absolute server time at which the head spell finishes.
        /// </summary>
        private int GetProductionFinishTime()
        {
            return GetRealLeftProductionTime() + GameTime.ServerTime;
        }

        /// <summary>
        /// No guard here: _productionPortion is dereferenced directly, so callers should check
        /// HasProduction first.
        /// </summary>
        public int GetRealLeftProductionTime()
        {
            return _productionPortion.GetRealLeftTime();
        }

        private int GetBaseLeftProductionTime()
        {
            return _productionPortion.GetBaseLeftTime();
        }

        /// <summary>
        /// Asks the first location room whose id matches the spell's UpgradeRoomId for the spell's
        /// grade. It falls back to grade 1 when there is no game or no such room.
        /// </summary>
        public int GetSpellGrade(Spell spell)
        {
            if (Game.Instance == null)
            {
                Log.Logger.Error("GetSpellGrade no game");
                return 1;
            }
            var spellRoom = Game.Instance.Location.Rooms.FirstOrDefault(room => room.Room.Id == spell.UpgradeRoomId);

            if (spellRoom == null)
            {
                return 1;
            }

            var fac = spellRoom.GetSpellUpgradeFactory();

            return fac.GetSpellGrade(spell.Id);
        }

        public bool HasProduction()
        {
            return _queue.Count > 0;
        }

        #endregion

        #region Save load

        /// <summary>
        /// Rebuilds ready stacks, queue and slots from the saved extension. Entries with
        /// non-positive amounts, unknown spell ids or out-of-range slot indexes are logged and
        /// dropped. The timer is restored from the server portion before the queue is refilled, and
        /// QueueChanged fires once for each queued spell that is kept. The slot check reads
        /// _article, so InitWithRoomProto has to run first.
        /// </summary>
        public void Load(RoomEntry roomEntry)
        {
            var spellFactoryEntry = roomEntry.GetExtension(SpellFactoryRoomEntry.Ext);
            _readySpells.Clear();
            foreach (var pair in spellFactoryEntry.ReadySpellsList)
            {
                if (pair.Amount <= 0)
                {
                    Log.Logger.Warning("Unexpexted spell amount (" + pair.Amount + ") while loading spell factory");
                    continue;
                }

                if (DataHelper.Spells.ContainsSpell(pair.SpellId))
                {
                    _readySpells.Add(new SpellStack(pair.SpellId, pair.Amount));
                }
                else
                {
                    Log.Logger.Error("No spell " + pair.SpellId + " while loading spell factory");
                }
            }

            // Clears the queue and the timer together so a save without production leaves the room
            // idle.
            _queue.Clear();
            _productionPortion = null;
            if (spellFactoryEntry.HasProduction)
            {
                _productionPortion = RoomPortionedProcess.CreateFromServer(new PortionedProcessDataSupplier(this), spellFactoryEntry.Production.SpellPortion);
                foreach (var spellId in spellFactoryEntry.Production.QueueList)
                {
                    if (DataHelper.Spells.ContainsSpell(spellId))
                    {
                        _queue.Add(spellId);

                        if (QueueChanged != null)
                        {
                            QueueChanged(true, _queue.Count - 1);
                        }
                    }
                    else
                    {
                        Log.Logger.Error("No spell " + spellId + "  in queue while loading spell factory");
                    }
                }
            }

            _slots.Clear();
            foreach (var pair in spellFactoryEntry.SlotsList)
            {
                if (DataHelper.Spells.ContainsSpell(pair.SpellId) && IsValidSlotIndex(pair.SlotIndex))
                {
                    _slots.Add(new SpellSlot(pair.SlotIndex, pair.SpellId));
                }
                else
                {
                    Log.Logger.Error("Wrong spell id " + pair.SpellId + " or slot index " + pair.SlotIndex + " while loading spell factory");
                }
            }
        }

        /// <summary>
        /// Empty ready and slot lists are written as null, and the production block is written only
        /// while the queue is non-empty. That block holds a copy of the queue and the timer's saved
        /// portion.
        /// </summary>
        public void Save(RoomEntry builder)
        {
            var spellSteks = new List<SpellFactoryRoomEntry.Types.ReadySpell>();
            foreach (var spellStack in _readySpells)
            {
                spellSteks.Add(new SpellFactoryRoomEntry.Types.ReadySpell(spellStack.SpellId, spellStack.Count));
            }

            var slots = new List<SpellFactoryRoomEntry.Types.SpellSlot>();
            foreach (var slot in _slots)
            {
                slots.Add(new SpellFactoryRoomEntry.Types.SpellSlot(slot.Index, slot.SpellId));
            }

            var spellFactoryEntry = new SpellFactoryRoomEntry(
                _readySpells.Count == 0 ? null : spellSteks, 
                slots.Count == 0 ? null : slots,
                HasProduction()
                    ? new SpellFactoryRoomEntry.Types.Production(_queue.ToList(), _productionPortion.Save())
                    : null);

            builder.SetExtension(SpellFactoryRoomEntry.Ext, spellFactoryEntry);
        }
        #endregion

        /// <summary>
        /// A valid index lies in the range from 0 to BattleSlotsCount - 1.
        /// </summary>
        private bool IsValidSlotIndex(int slotIndex)
        {
            return slotIndex >= 0 && slotIndex < _article.BattleSlotsCount;
        }

        /// <summary>
        /// When no RoomBase is found, this returns early with _workers unset and without raising
        /// ArticleChanged.
        /// </summary>
        public void InitWithRoomProto(Settings.Room roomProto)
        {
            _article = roomProto.GetExtension(SpellFactoryArticle.Ext);
            _room = GetComponent<RoomBase>();

            if (_room == null)
            {
                Log.Logger.Error("SpellFactory InitWithRoomProto no base room");
                return;
            }

            _workers = _room.GetWorkers(); 
            if (_workers == null)
            {
                Log.Logger.Error("SpellFactory InitWithRoomProto no workers");
            }

            if (ArticleChanged != null)
            {
                ArticleChanged();
            }
        }

        /// <summary>
        /// Each queued spell counts as one; ready spells count only if their spell data consumes
        /// storage space, and slotted spells are not counted. For example, two queued spells plus a
        /// consuming ready stack of 3 and a non-consuming stack of 4 give 5.
        /// </summary>
        public int GetUsedSpaceInSpells()
        {
            var usedSpell = 0;
            foreach (var readySpell in _readySpells)
            {
                var spell = DataHelper.Spells.GetSpell(readySpell.SpellId);
                if (!spell.ConsumeStorageSpace)
                {
                    continue;
                }
                usedSpell += readySpell.Count;
            }

            return _queue.Count + usedSpell;
        }

        /// <summary>
        /// Battle slots are taken out of the capacity. For example, capacity 20 with a bonus of 2
        /// and 4 battle slots gives 18.
        /// </summary>
        public int GetMaxCapacityInSpells()
        {
            var bonus = 0;
            if (Main.Instance.Session.Features.HasFeature(LocationFeature.Types.FeatureType.ADDITIONAL_SPELL_PRODUCTION_SLOTS))
            {
                var extraSlotFeature = Main.Instance.Session.Features.GetFeature<AdditionalValueFeatureIntegrator>(LocationFeature.Types.FeatureType.ADDITIONAL_SPELL_PRODUCTION_SLOTS);
                bonus = extraSlotFeature.GetAdditionalValue();
            }

            return _article.Capacity + bonus - _article.BattleSlotsCount;
        }

        public bool HasFreeSpaceInSpells()
        {
            return GetUsedSpaceInSpells() < GetMaxCapacityInSpells();
        }

        public void ShowNoFreeSpaceMessage()
        {
            Main.Instance.GuiManager.ShowMessage(GetNoFreeSpaceMessage());
        }

        /// <summary>
        /// Picks the message key by whether the queue is non-empty.
        /// </summary>
        public string GetNoFreeSpaceMessage()
        {
            return Localization.Get(HasProduction() ? "LID.SpellFactory.NoFreeSpaceClearQueue" : "LID.SpellFactory.NoFreeSpaceUseBattle");
        }

        /// <summary>
        /// The checks run in a fixed order: the spell exists, there is storage space, the room is
        /// not under construction, the spell belongs to this room, and the room's grade unlocks it.
        /// The price comes from the spell's current grade.
        /// </summary>
        public void StartProduction(int spellId)
        {
            var spell = DataHelper.Spells.GetSpell(spellId);
            if (spell == null)
            {
                Log.Logger.Error("SpellFactory StartProduction no spell " + spellId);
                return;
            }
            if (!HasFreeSpaceInSpells())
            {
                Log.Logger.Error("SpellFactory StartProduction no free space");
                return;
            }

            if (_room.IsUnderConstruction())
            {
                Log.Logger.Error("SpellFactory StartProduction room is under upgrade");
                return;
            }

            if (spell.FactoryRoomId != _room.Room.Id)
            {
                Log.Logger.Error("SpellFactory StartProduction spell " + spellId + " wrong room");
                return;
            }

            if (!IsSpellUnlockedForProduction(spell))
            {
                Log.Logger.Error("SpellFactory StartProduction spell " + spellId + " wrong room grade");
                return;
            }

            var grade = GetSpellGrade(spell);
            var gradeData = spell.GetGrade(grade);

            var resources = ResourcesCollection.CreateFromData(gradeData.BuyPrice);

            var checker = CheckerCaseFactory.CreateForHasEnoughResources(
                resources,
                () => Main.Instance.GuiManager.ShowDialog<SpellFactoryDialog>().Init(this)
            );

            // When the resource check fails, the checker is given a callback that re-runs
            // StartProduction with the same id, and this call stops without changing any state.
            if (!ComplexChecker.CheckAndShowDialog(checker, () => StartProduction(spellId)))
            {
                return;
            }

            // Invert turns the price into a negative delta, so the cost is taken from the player's
            // resources.
            Game.Instance.Location.OurResources.DeltaResources(resources.Invert());


            // A timer is started only when the queue was empty. When spells are already queued,
            // the new spell waits at the tail.
            if (!HasProduction()) {
                _productionPortion = RoomPortionedProcess.StartFromNow(new PortionedProcessDataSupplier(this));
            }
            _queue.Add(spellId);

            // The request is sent after the local state has changed, and QueueChanged then reports
            // the tail index.
            GameRequest request = new ExtendedGameRequest<StartSpellProductionOrUpgradeRequest>(BaseRequest.Types.Type.START_SPELL_PRODUCTION,
                StartSpellProductionOrUpgradeRequest.Cmd, new StartSpellProductionOrUpgradeRequest(_room.Id, spellId));
            ServerConnector.Instance.Send(request);

            if (QueueChanged != null)
            {
                QueueChanged(true, _queue.Count - 1);
            }
        }

        /// <summary>
        /// The total diamond price is checked once, then the head is forced repeatedly until the
        /// queue is empty. Each ForceProduction call charges and reports its own part of the total.
        /// </summary>
        public void ForceAll()
        {
            if (!HasProduction())
            {
                Log.Logger.Error("SpellFactory ForceProduction no production");
                return;
            }

            var diamonds = GetForceAllPrice();

            var resources = new ResourcesCollection(ResourceType.DIAMOND, diamonds);

            var checker = CheckerCaseFactory.CreateForHasEnoughResources(
                resources,
                () => Main.Instance.GuiManager.ShowDialog<SpellFactoryDialog>().Init(this)
            );

            if (!ComplexChecker.CheckAndShowDialog(checker, ForceAll))
            {
                return;
            }

            while (HasProduction())
            {
                ForceProduction(0);
            }
        }

        /// <summary>
        /// The head is priced by its remaining base time and later entries by their full base time.
        /// For example, with a queue of three, index 0 uses the time left on the timer, and indexes
        /// 1 and 2 each use their spell's full production time. An out-of-range index logs an error
        /// and gives 0.
        /// </summary>
        public int GetDiamondsToForceProduction(int indexInQueue)
        {
            if (indexInQueue < 0 || indexInQueue >= _queue.Count)
            {
                Log.Logger.Error("SpellFactory GetForceProductionDiamonds wrong index " + indexInQueue);
                return 0;
            }

            if (indexInQueue == 0)
                return MoneyUtils.GetDiamondsToForce(GetBaseLeftProductionTime(), ProcessTimeCost.Types.ProcessType.SPELL_PRODUCTION_PROCESS);
            var spell = DataHelper.Spells.GetSpell(_queue[indexInQueue]);
            return MoneyUtils.GetDiamondsToForce(GetBaseSpellProductionTime(spell), ProcessTimeCost.Types.ProcessType.SPELL_PRODUCTION_PROCESS);
        }

        /// <summary>
        /// Moves one queued spell straight to the ready stacks for diamonds. The base time used for
        /// pricing is also sent to the server with the diamonds spent.
        /// </summary>
        public void ForceProduction(int indexInQueue)
        {
            if (!HasProduction())
            {
                Log.Logger.Error("SpellFactory ForceProduction no production");
                return;
            }

            if (indexInQueue < 0 || indexInQueue >= _queue.Count)
            {
                Log.Logger.Error("SpellFactory ForceProduction wrong index " + indexInQueue);
                return;
            }

            var spell = DataHelper.Spells.GetSpell(_queue[indexInQueue]);
            var time = indexInQueue == 0 ? GetBaseLeftProductionTime() : GetBaseSpellProductionTime(spell);
            var diamonds = GetDiamondsToForceProduction(indexInQueue);

            var resources = new ResourcesCollection(ResourceType.DIAMOND, diamonds);

            var checker = CheckerCaseFactory.CreateForHasEnoughResources(
                resources,
                () => Main.Instance.GuiManager.ShowDialog<SpellFactoryDialog>().Init(this)
            );

            if (!ComplexChecker.CheckAndShowDialog(checker, () => ForceProduction(indexInQueue)))
            {
                return;
            }

            Game.Instance.Location.OurResources.DeltaResources(new ResourcesCollection(ResourceType.DIAMOND, diamonds).Invert());

            // The spell id is read before RemoveAt, so the ready stack gets the spell that was at
            // that index.
            AddSpellToReady(spell.Id, true);
            _queue.RemoveAt(indexInQueue);

            // Forcing a non-head entry leaves the running timer alone. Forcing the head starts a
            // timer for the new head, or clears it when the queue is now empty.
            if (indexInQueue == 0)
            {
                _productionPortion = _queue.Count > 0
                    ? RoomPortionedProcess.StartFromNow(new PortionedProcessDataSupplier(this))
                    : null;
            }

            if (QueueChanged != null)
            {
                QueueChanged(false, indexInQueue);
            }

            GameRequest request = new ExtendedGameRequest<ForceSpellProductionRequest>(BaseRequest.Types.Type.FORCE_SPELL_PRODUCTION,
                ForceSpellProductionRequest.Cmd, new ForceSpellProductionRequest(_room.Id, indexInQueue, diamonds, time));
            ServerConnector.Instance.Send(request);
        }

        /// <summary>
        /// Removes a queued spell and refunds its BuyPrice at the spell's current grade, with no
        /// resource check.
        /// </summary>
        public void CancelSpellProduction(int spellIndex)
        {
            if (spellIndex < 0 || spellIndex >= _queue.Count)
            {
                Log.Logger.Error("SpellFactory CancelSpellProduction wrong index");
                return;
            }

            var spellId = _queue[spellIndex];

            _queue.RemoveAt(spellIndex);
            // A new timer is started only when the head was removed and other spells remain.
            if (spellIndex == 0 && HasProduction())
            {
                _productionPortion = RoomPortionedProcess.StartFromNow(new PortionedProcessDataSupplier(this));
            }

            var spell = DataHelper.Spells.GetSpell(spellId);
            var grade = GetSpellGrade(spell);
            var gradeData = spell.GetGrade(grade);
            var resources = ResourcesCollection.CreateFromData(gradeData.BuyPrice);
            Game.Instance.Location.OurResources.DeltaResources(resources);

            GameRequest request = new ExtendedGameRequest<CancelSpellProductionRequest>(BaseRequest.Types.Type.CANCEL_SPELL_PRODUCTION,
                CancelSpellProductionRequest.Cmd, new CancelSpellProductionRequest(_room.Id, spellIndex));
            ServerConnector.Instance.Send(request);

            if (QueueChanged != null)
            {
                QueueChanged(false, spellIndex);
            }
        }

        /// <summary>
        /// Uses one spell from its ready stack, drops the stack once it is empty, and returns any
        /// spell already in the target slot to the ready stacks without an event. Both change
        /// events are raised at the end, after the server request.
        /// </summary>
        public void PlaceSpellToSlot(int spellId, int slotIndex)
        {
            if (!IsValidSlotIndex(slotIndex))
            {
                Log.Logger.Error("SpellFactory PlaceSpellToBattleSlot wrong index");
                return;
            }

            var readySpellStack = _readySpells.FirstOrDefault(stack => stack.SpellId == spellId);
            if (readySpellStack == null)
            {
                Log.Logger.Error("SpellFactory PlaceSpellToBattleSlot no spell " + spellId);
                return;
            }

            readySpellStack.DecreaseCount();
            if (readySpellStack.Count <= 0)
            {
                _readySpells.Remove(readySpellStack);
            }

            // Looks for a slot already at this index so its spell can go back to the ready stacks
            // before the new slot is added.
            var oldSlot = _slots.FirstOrDefault(foundSlot => foundSlot.Index == slotIndex);
            if (oldSlot != null)
            {
                AddSpellToReady(oldSlot.SpellId, false);
                _slots.Remove(oldSlot);
            }

            _slots.Add(new SpellSlot(slotIndex, spellId));

            GameRequest request = new ExtendedGameRequest<PlaceSpellToBattleSlotRequest>(BaseRequest.Types.Type.PLACE_SPELL_TO_BATTLE_SLOT,
               PlaceSpellToBattleSlotRequest.Cmd, new PlaceSpellToBattleSlotRequest(_room.Id, spellId, slotIndex));
            ServerConnector.Instance.Send(request);

            if (BattleSlotChanged != null)
            {
                BattleSlotChanged(slotIndex);
            }

            if (ReadySpellsChanged != null)
            {
                ReadySpellsChanged();
            }
        }

        /// <summary>
        /// BattleSlotChanged fires before the spell goes back to the ready stacks; AddSpellToReady
        /// then raises ReadySpellsChanged.
        /// </summary>
        public void RemoveSpellFromSlot(int slotIndex)
        {
            if (!IsValidSlotIndex(slotIndex))
            {
                Log.Logger.Error("SpellFactory RemoveSpellFromSlot wrong index");
                return;
            }

            var slotContent = _slots.FirstOrDefault(slot => slot.Index == slotIndex);
            if (slotContent == null)
            {
                Log.Logger.Error("SpellFactory RemoveSpellFromSlot no slot");
                return;
            }
            _slots.Remove(slotContent);

            GameRequest request = new ExtendedGameRequest<RemoveSpellFromBattleSlotRequest>(BaseRequest.Types.Type.REMOVE_SPELL_FROM_BATTLE_SLOT,
                RemoveSpellFromBattleSlotRequest.Cmd, new RemoveSpellFromBattleSlotRequest(_room.Id, slotIndex));
            ServerConnector.Instance.Send(request);

            if (BattleSlotChanged != null)
            {
                BattleSlotChanged(slotIndex);
            }

            AddSpellToReady(slotContent.SpellId, true);
        }

        /// <summary>
        /// Swaps two slots by replacing them with new SpellSlot objects at exchanged indexes. When
        /// the target is empty, this just moves the source spell to it. An empty source logs an
        /// error and does nothing.
        /// </summary>
        public void SwitchSpellSlots(int fromIndex, int toIndex)
        {
            if (!IsValidSlotIndex(fromIndex)
                || !IsValidSlotIndex(toIndex))
            {
                Log.Logger.Error("SpellFactory SwitchSpellSlots wrong indexes");
                return;
            }

            var sourceSlot = _slots.FirstOrDefault(slot => slot.Index == fromIndex);
            var targetSlot = _slots.FirstOrDefault(slot => slot.Index == toIndex);
            if (sourceSlot == null)
            {
                Log.Logger.Error("SpellFactory SwitchSpellSlots empty source slot");
                return;
            }

            _slots.Remove(sourceSlot);
            _slots.Add(new SpellSlot(toIndex, sourceSlot.SpellId));

            if (targetSlot != null)
            {
                _slots.Remove(targetSlot);
                _slots.Add(new SpellSlot(fromIndex, targetSlot.SpellId));
            }

            GameRequest request = new ExtendedGameRequest<SwitchSpellBattleSlotRequest>(BaseRequest.Types.Type.SWITCH_SPELL_BATTLE_SLOT,
                SwitchSpellBattleSlotRequest.Cmd, new SwitchSpellBattleSlotRequest(_room.Id, fromIndex, toIndex));
            ServerConnector.Instance.Send(request);

            if (BattleSlotChanged != null)
            {
                BattleSlotChanged(fromIndex);
            }

            if (BattleSlotChanged != null)
            {
                BattleSlotChanged(toIndex);
            }
        }

        /// <summary>
        /// The spell is unlocked once the room's grade is at least the grade the spell requires.
        /// </summary>
        public bool IsSpellUnlockedForProduction(Spell spell)
        {
            return spell.FactoryRoomGrade <= BaseArticle.Grade;
        }

        /// <summary>
        /// Sums the force price of every queue entry, using the same per-index rule as
        /// ForceProduction.
        /// </summary>
        public int GetForceAllPrice()
        {
            var price = 0;
            for (var i = 0; i < _queue.Count; i++)
            {
                price += GetDiamondsToForceProduction(i);
            }
            return price;
        }

        /// <summary>
        /// Compares the number of occupied slots with the slot count.
        /// </summary>
        public bool HasFreeSlots()
        {
            return _slots.Count < Article.BattleSlotsCount;
        }

        /// <summary>
        /// Starts from every index in the range, removes the occupied ones and returns the lowest
        /// left. When all slots are full, it logs an error and returns 0.
        /// </summary>
        public int GetFirstEmptySlotIndex()
        {
            if (!HasFreeSlots())
            {
                Log.Logger.Error("SpellFactory GetFirstEmptySlotIndex no empty slots");
                return 0;
            }

            var freeIndexes = new List<int>();
            for (var i = 0; i < Article.BattleSlotsCount; i++)
            {
                freeIndexes.Add(i);
            }

            foreach (var slot in _slots)
            {
                freeIndexes.Remove(slot.Index);
            }

            return freeIndexes[0];
        }

        /// <summary>
        /// Returns null both for an invalid index and for an empty valid slot.
        /// </summary>
        public SpellSlot GetSlotContent(int slotIndex)
        {
            if (!IsValidSlotIndex(slotIndex))
            {
                Log.Logger.Error("SpellFactory GetSlotContent invalid slot index " + slotIndex);
                return null;
            }

            return _slots.FirstOrDefault(slot => slot.Index == slotIndex);
        }

        public bool IsUnderConstruction()
        {
            return _room.IsUnderConstruction();
        }

        #region Workers

        /// <summary>
        /// Worker and clothing hooks only ask the running timer to recalculate its completed
        /// portion; the after-change clothing hook does nothing.
        /// </summary>
        public void OnAddWorkerAfore(Units.Unit unit)
        {
            RecalculateCompletedPortionIfNeeded();
        }

        public void OnRemoveWorkerAfore(Units.Unit unit)
        {
            RecalculateCompletedPortionIfNeeded();
        }

        public void OnBeforeClothesChanged(Units.Unit unit)
        {
            RecalculateCompletedPortionIfNeeded();
        }

        public void OnAfterClothesChanged(Units.Unit unit)
        {
        }

        /// <summary>
        /// Skipped while nothing is in production.
        /// </summary>
        private void RecalculateCompletedPortionIfNeeded()
        {
            if (HasProduction())
            {
                _productionPortion.RecalculateCompletedPortion();
            }
        }

        #endregion

        #region Features

        /// <summary>
        /// Returns the shared static list, so the listener is notified only for the production time
        /// reduction feature.
        /// </summary>
        public IList<LocationFeature.Types.FeatureType> GetTypesToListen()
        {
            return DependedLocationFeatureTypes;
        }

        /// <summary>
        /// Only the before-change hook recalculates; the changed and loaded hooks are empty.
        /// </summary>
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

        #endregion

        /// <summary>
        /// Adds count spells to a new or existing ready stack, without a storage-space check or a
        /// server request.
        /// </summary>
        public void AddSpellFromReward(int spellId, int count)
        {
            var index = _readySpells.FindIndex(item => item.SpellId == spellId);
            if (index == -1)
            {
                var spellStack = new SpellStack(spellId, count);
                _readySpells.Add(spellStack);
            }
            else
            {
                for (var i = 0; i < count; ++i)
                    _readySpells[index].IncreaseCount();
            }

            if (ReadySpellsChanged != null)
            {
                ReadySpellsChanged();
            }
        }
        #region Marathon

        /// <summary>
        /// Checks indexes from 0 upward and returns the first one no slot uses, or null when every
        /// slot is taken.
        /// </summary>
        private int? GetFirstFreeSlotIndex()
        {
            var i = 0;
            while (i < Article.BattleSlotsCount)
            {
                if (_slots.All(existingSlot => existingSlot.Index != i))
                {
                    return i;
                }
                ++i;
            }

            return null;
        }

        /// <summary>
        /// Puts a spell straight into the lowest free slot. It does not take anything from the
        /// ready stacks, sends no server request and raises only BattleSlotChanged.
        /// </summary>
        public void AddSpellToFreeSlot(int spellId)
        {
            if (!DataHelper.Spells.ContainsSpell(spellId))
            {
                Log.Logger.Error("AddSpellToFreeSlot no spell with id " + spellId);
                return;
            }

            var firstFreeSlotIndex = GetFirstFreeSlotIndex();
            if (firstFreeSlotIndex == null)
            {
                Log.Logger.Error("AddSpellToFreeSlot no free slot");
                return;
            }
            _slots.Add(new SpellSlot(firstFreeSlotIndex.Value, spellId));

            if (BattleSlotChanged != null)
            {
                BattleSlotChanged(firstFreeSlotIndex.Value);
            }
        }
        #endregion
    }
}
