/*
 * Keeps the list of breeding pairs for a living room and tells registered listeners whenever a
 * pair is added or removed, a pair starts kissing, or a female becomes pregnant. On each game tick
 * it drops pairs whose units are no longer valid workers. While the room is active and not under
 * construction, the tick also advances the remaining pairs, removes finished ones and pairs up
 * idle workers. Worker, construction and stack events rerun the same checks. Load, Save and
 * ReloadPairs move pairs to and from the server's room entry, and pairs built through
 * ReplaceBreeders or AddBreedersFromOutsideUnit are also sent through
 * BreedersPairCommands.ManagePairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms.StateListeners;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.LocationObjectsElements;
using Sh.Units;
using Sh.Utils;
using UnityEngine;
using Log = Sh.Utils.Log;

namespace Sh.Rooms
{
    public class LivingRoomStateHolder : TimeDependedBehaviour, IRoomStateHolder, IConstructionListener, IRoomStackListener,
        IWorkerListener
    {
        #region BreedersPair
        /// <summary>
        /// OnStack and OnUnstack read and clear this list on other rooms' holders directly, not
        /// only on this one.
        /// </summary>
        private readonly List<BreedersPair> _breeders = new List<BreedersPair>();

        #region Components
        private WorkersContainer _workers;
        /// <summary>
        /// Each component is fetched with GetComponent on first use and then cached.
        /// </summary>
        private WorkersContainer Workers => _workers ?? (_workers = GetComponent<WorkersContainer>());
        private RoomState _roomState;
        private RoomState RoomState => _roomState ?? (_roomState = GetComponent<RoomState>());
        private RoomBase _roomBase;
        private RoomBase RoomBase => _roomBase ?? (_roomBase = GetComponent<RoomBase>());
        #endregion

        #endregion
        #region IRoomStateHolder
        public LivingRoomArticle Article { get; private set; }

        private readonly List<ILivingRoomStateHolderListener> _listeners = new List<ILivingRoomStateHolderListener>();

        public void AddListener(ILivingRoomStateHolderListener listener) => _listeners.Add(listener);

        public void RemoveListener(ILivingRoomStateHolderListener listener) => _listeners.Remove(listener);

        /// <summary>
        /// A pair not in the list gives IndexOf -1, which the index overload treats as a no-op, so
        /// a null or already removed pair is ignored.
        /// </summary>
        private void RemoveBreedersPair(BreedersPair pair) => RemoveBreedersPair(_breeders.IndexOf(pair));

        private void RemoveBreedersPair(int index)
        {
            if (index == -1)
                return;

            var pair = _breeders[index];
            // The pair is removed before listeners run, so a listener that reads GetBreedersPairs
            // no longer sees it.
            _breeders.RemoveAt(index);
            foreach (var listener in _listeners)
                listener.OnRemoveBreedersPair(pair);
        }

        private void AddBreedersPair(BreedersPair pair)
        {
            _breeders.Add(pair);
            foreach (var listener in _listeners)
                listener.OnAddBreedersPair(pair);
        }

        public void BeginKissing(BreedersPair pair)
        {
            foreach (var listener in _listeners)
                listener.OnBeginKissing(pair);
        }

        public void BeginPregnancy(Unit female)
        {
            foreach (var listener in _listeners)
                listener.OnBeginPregnancy(female);
        }

        public void InitWithRoomProto(Room roomProto) => Article = roomProto.GetExtension<LivingRoomArticle>(LivingRoomArticle.Ext);

        public override void UpdateGameTime()
        {
            // Invalid pairs are dropped even while the room is inactive or under construction, so
            // units that left are freed on every tick.
            RemoveFailedBreeders();

            if (RoomState == null || !RoomState.IsActive || RoomBase.IsUnderConstruction())
                return;

            UpdateBreeders();
            CreateNewBreeders();
        }

        /// <summary>
        /// Pairs are reset and cleared without OnRemoveBreedersPair calls, so listeners are not
        /// told about these removals.
        /// </summary>
        private void ResetPairs()
        {
            _breeders.ForEach(pair => pair.Reset());
            _breeders.Clear();
        }

        private void RemoveFailedBreeders()
        {
            for (var i = 0; i < _breeders.Count; i++)
            {
                var pair = _breeders[i];
                if (pair.IsValid() && pair.ParentsAreWorkers(Workers))
                    continue;
                // Stepping i back keeps the element that shifted into slot i from being skipped.
                RemoveBreedersPair(i);
                i--;
            }
        }

        private void UpdateBreeders()
        {
            for (var i = 0; i < _breeders.Count; i++)
            {
                var pair = _breeders[i];
                pair.Update();
                if (!pair.IsFinished())
                    continue;
                RemoveBreedersPair(i);
                i--;
            }
        }

        /// <summary>
        /// Orders units by descending sum of base stats, then by descending Id; for example, a sum
        /// of 10 for lhs and 12 for rhs gives Math.Sign(2) = 1, so rhs sorts first.
        /// </summary>
        public static int BreedersComparator(Unit lhs, Unit rhs)
        {
            var sig = Math.Sign(rhs.GetStats().Helper().SumOfBaseValues(false) - lhs.GetStats().Helper().SumOfBaseValues(false));
            return sig == 0 ? Math.Sign(rhs.Id - lhs.Id) : sig;
        }

        private void CreateNewBreeders()
        {
            // The guard is repeated here because construction, stack, pregnancy and worker events
            // call this method directly, not only UpdateGameTime.
            if (RoomState == null || !RoomState.IsActive || RoomBase.IsUnderConstruction())
                return;

            var males = new List<Unit>();
            var females = new List<Unit>();

            foreach (var unit in Workers)
            {
                if (IsBreeder(unit))
                    continue;
                if (unit.IsPregnant())
                    continue;
                // Every worker that is neither paired nor pregnant gets SetInactive(true), before
                // its breeding availability is checked.
                unit.SetInactive(true);

                if (!unit.IsBreedingAvailable())
                    continue;

                if (unit.Sex == Sex.FEMALE)
                    females.Add(unit);
                else if (unit.Sex == Sex.MALE)
                    males.Add(unit);
                else
                {
                    // Units of any other sex are logged and left unpaired.
                    Log.Logger.Error("only male and female allowed in bordello");
                }
            }

            males.Sort(BreedersComparator);
            females.Sort(BreedersComparator);

            // The strongest male is matched with the strongest female, and so on down the sorted
            // lists; with 3 males and 2 females, two pairs form and the weakest male is left out.
            while (males.Count > 0 && females.Count > 0)
            {
                var newPair = BreedersPair.CreateNewPair(this, males[0], females[0], GameTime.ServerTime);

                males.RemoveAt(0);
                females.RemoveAt(0);

                AddBreedersPair(newPair);
            }
        }

        public bool IsBreeder(Unit unit)
        {
            foreach (var pair in _breeders)
            {
                if (pair.Male == unit || pair.Female == unit)
                    return true;
            }
            return false;
        }

        public void Load(ServerInteraction.RoomEntry roomEntry)
        {
            var livingRoomEntry = roomEntry.GetExtension<ServerInteraction.LivingRoomEntry>(ServerInteraction.LivingRoomEntry.Ext);
            if (livingRoomEntry == null)
                return;
            // Clear does not notify listeners, and the early return above keeps the current pairs
            // when the entry has no living room extension.
            _breeders.Clear();

            // In this case the room is left without pairs, because the list has already been
            // cleared.
            if (RoomBase.IsUnderConstruction() && livingRoomEntry.PairsList.Count > 0)
            {
                Log.Logger.Error("Unexpected state in living room: \n room is under construction, but has pairs!");
                return;
            }

            ParsePairs(livingRoomEntry.PairsList);

            // After loading, each worker gets a breeding cooldown icon, pregnant or not, unlike in
            // OnAddWorker.
            foreach (var unit in Workers)
            {
                var breedingCooldownIcon = Main.Instance.GuiFactory.CreateAnchoredUiObject<BreedingCooldownIcon>();
                unit.GuiContainer.AddGuiObject(breedingCooldownIcon);
                breedingCooldownIcon.GetComponent().Init(unit);
            }
        }

        private void ParsePairs(IEnumerable<ServerInteraction.LivingRoomEntry.Types.Pair> pairs)
        {
            foreach (var p in pairs)
            {
                var pair = BreedersPair.Load(this, p);

                // Pairs that fail IsValid are logged and skipped rather than stopping the load.
                if (!pair.IsValid())
                {
                    Log.Logger.Log("LoadRoomsAndUnitsState wrong pair");
                    continue;
                }

                AddBreedersPair(pair);
            }
        }

        public void Save(ServerInteraction.RoomEntry builder)
        {
            var pairs = new List<ServerInteraction.LivingRoomEntry.Types.Pair>();
            for (var i = 0; i < _breeders.Count; i++)
                pairs.Add(_breeders[i].Save());

            // An empty list is still written, so a room without pairs saves an empty extension.
            builder.SetExtension(ServerInteraction.LivingRoomEntry.Ext, new ServerInteraction.LivingRoomEntry(pairs));
        }
        #endregion

        public void OnConstructionStarted()
        {
            ResetPairs();
        }

        public void OnConstructionComplete()
        {
            CreateNewBreeders();
        }

        public void OnInstantUpgrade()
        {
        }

        public void CancelGrade()
        {
        }

        public void OnStack(List<RoomBase> stackedRooms)
        {
            foreach (var stackedRoom in stackedRooms)
            {
                // The same pair objects move into this holder, with listener calls here. The
                // source holder's list is cleared directly, so its listeners get no removal calls.
                var livingRoomStateHolder = stackedRoom.GetLivingRoom();
                foreach (var pair in livingRoomStateHolder._breeders)
                {
                    AddBreedersPair(pair);
                }
                livingRoomStateHolder._breeders.Clear();
            }
            // Pairing runs again so that workers not covered by the moved pairs can be matched.
            if (Workers != null)
                CreateNewBreeders();
        }


        public void OnUnstack(RoomBase unstackedRoom, bool isSource)
        {
            var stackedRoomPairs = unstackedRoom.GetLivingRoom()._breeders;
            // Pairs are taken in ascending order of the smaller unit Id in each pair.
            stackedRoomPairs.Sort((pair1, pair2) => Math.Min(pair1.Male.Id, pair1.Female.Id) - Math.Min(pair2.Male.Id, pair2.Female.Id));
            // Each pair moves its male first. If that fills this room, the pair is dropped from
            // this holder, stays in the unstacked room's list, and moving stops.
            while (!Workers.Full() && stackedRoomPairs.Count > 0)
            {
                var pair = stackedRoomPairs[0];
                AddBreedersPair(pair);

                unstackedRoom.GetWorkers().Remove(pair.Male);
                pair.Male.GetWorker().SwitchWorkAfterStack(Workers);
                if (Workers.Full())
                {
                    RemoveBreedersPair(pair);
                    break;
                }

                unstackedRoom.GetWorkers().Remove(pair.Female);
                pair.Female.GetWorker().SwitchWorkAfterStack(Workers);

                stackedRoomPairs.Remove(pair);
            }

            // The unstacked room's remaining workers move over in ascending Id order until this
            // room is full.
            var workers = unstackedRoom.GetWorkers().ToList();
            workers.Sort((unit1, unit2) => unit1.Id - unit2.Id);
            foreach (var unit in workers)
            {
                if (Workers.Full())
                    break;
                unstackedRoom.GetWorkers().Remove(unit);
                unit.GetWorker().SwitchWorkAfterStack(Workers);
            }
        }

        public void PregnancyEnded(Unit unit)
        {
            CreateNewBreeders();
        }

        public IList<BreedersPair> GetBreedersPairs() => _breeders;

        public void ReplaceBreeders(Unit donor, Unit restDonorUnit, Unit recipient, Unit restRecipientUnit, out BreedersPair replacedPair, out BreedersPair restPair)
        {
            // Swaps partners between donor and recipient. With donor D in pair D+R_D and recipient
            // C in pair C+R_C, the result is D+R_C, plus R_D+C when R_D and C differ in sex. A
            // recipient with no pair makes the removal a no-op.
            var recipientBreedersPair = GetBreedersByUnit(recipient);
            // Listeners get OnRemoveBreedersPair for the recipient's old pair.
            RemoveBreedersPair(recipientBreedersPair);
            var donorBreedersPair = GetBreedersByUnit(donor);
            
            IList<BreedersPair> newPairs = new List<BreedersPair>();
            replacedPair = BreedersPair.CreateNewPair(this, donor, restRecipientUnit, GameTime.ServerTime);
            newPairs.Add(replacedPair);

            restPair = null;
            if (donorBreedersPair != null)
            {
                RemoveBreedersPair(donorBreedersPair);
                _breeders.Remove(donorBreedersPair);

                if (restDonorUnit.Sex != recipient.Sex)
                {
                    restPair = BreedersPair.CreateNewPair(this, restDonorUnit, recipient, GameTime.ServerTime);
                    newPairs.Add(restPair);
                }
            }

            foreach (var breedersPair in newPairs)
            {
                AddBreedersPair(breedersPair);
            }

            // Only the newly built pairs are sent; removed pairs are not listed in this call.
            BreedersPairCommands.ManagePairs(RoomBase.Id, newPairs);
        }

        public BreedersPair GetBreedersByUnit(Unit recipient)
        {
            // Matches by Id, whereas IsBreeder compares unit references.
            return  _breeders.FirstOrDefault(pair => pair.Male.Id == recipient.Id || pair.Female.Id == recipient.Id);
        }

        public BreedersPair AddBreedersFromOutsideUnit(Unit outSideUnit, Unit innerUnit)
        {
            var pair = BreedersPair.CreateNewPair(this, outSideUnit, innerUnit, GameTime.ServerTime);
            AddBreedersPair(pair);

            // The outside unit is given work in this room's container after the pair has been
            // added.
            outSideUnit.GetWorker().AssignNewWork(Workers);
            
            BreedersPairCommands.ManagePairs(RoomBase.Id, new List<BreedersPair> { pair });
            return pair;
        }

        public void OnAddWorker(Unit unit)
        {
            // Pairing is redone on every worker change, so a new or departed unit updates the
            // pairs at once.
            RemoveFailedBreeders();
            CreateNewBreeders();

            // Pregnant units get no cooldown icon here.
            if (!unit.IsPregnant())
            {
                var breedingCooldownIcon = Main.Instance.GuiFactory.CreateAnchoredUiObject<BreedingCooldownIcon>();
                unit.GuiContainer.AddGuiObject(breedingCooldownIcon);
                breedingCooldownIcon.GetComponent().Init(unit);
            }
        }

        public void OnRemoveWorker(Unit unit)
        {
            RemoveFailedBreeders();
            CreateNewBreeders();
            unit.GuiContainer.RemoveGuiObject<BreedingCooldownIcon>();
        }

        public void ReloadPairs(IList<ServerInteraction.LivingRoomEntry.Types.Pair> pairsList)
        {
            // Unlike Load, old pairs get Reset before the list is replaced; invalid entries are
            // skipped the same way.
            ResetPairs();
            ParsePairs(pairsList);
        }
    }
}
