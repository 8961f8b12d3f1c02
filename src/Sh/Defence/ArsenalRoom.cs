/*
 * Keeps one record per defence type the arsenal's grade allows, in the list _types, and changes
 * those records in answer to the player's actions and the passing of game time. InitWithRoomProto
 * must run before Load, because Load only rewrites records that already exist and skips type ids
 * it does not know. Each action first checks and charges resources and changes the record locally,
 * then reports to the server through Send. After Load and after every subtype selection,
 * ShowDefences passes the current records to the location's display, and UpdateGameTime finishes
 * upgrades whose time has run out.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Defence
{
    /// <summary>
    /// The arsenal: the defence types its grade allows, each with its grade, lock, timed upgrade
    /// and the subtype in use. Every change is made locally and sent to the server.
    /// </summary>
    public class ArsenalRoom : TimeDependedBehaviour, IRoomStateHolder
    {
        /// <summary>
        /// Records are added in the order DefenceData lists the types, and Load replaces entries in
        /// place, so this order is kept.
        /// </summary>
        private readonly List<DefenceTypeRecord> _types = new List<DefenceTypeRecord>();
        private RoomBase _room;
        /// <summary>
        /// Stays 0 until the first InitWithRoomProto, which is how that first call is told apart
        /// from a real upgrade.
        /// </summary>
        private int _grade;

        public event VoidDelegate OnRoomUpgraded;
        public event VoidDelegate OnSelectedSubtypeChanged;

        /// <summary>
        /// The room's article, which names the arsenal whatever its grade.
        /// </summary>
        public Settings.Room BaseArticle
        {
            get { return _room.Room; }
        }

        /// <summary>
        /// Unity calls this when the component wakes; InitWithRoomProto also fetches _room itself,
        /// in case it runs before Awake.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            _room = GetComponent<RoomBase>();
        }

        /// <summary>
        /// A higher grade brings new defence types; the records already there are kept.
        /// </summary>
        public void InitWithRoomProto(Settings.Room roomProto)
        {
            if (_room == null)
                _room = GetComponent<RoomBase>();
            foreach (DefenceType type in DataHelper.DefenceData.GetAvailableTypesForRoom(roomProto))
            {
                // Types that already have a record keep their grade, lock and upgrade state, so
                // calling this again after an upgrade only adds the types that are new.
                if (_types.Any(record => record.Id == type.Id))
                    continue;
                // A new record starts at the first entry of the type's GradesList, still locked.
                _types.Add(new DefenceTypeRecord(type, type.GradesList[0].Grade, false, _room));
            }

            // The event fires only on a real rise in grade: for example, a first call with grade 3
            // (when _grade is 0) is silent, and a later call with grade 4 fires it.
            bool upgraded = _grade != 0 && roomProto.Grade > _grade;
            _grade = roomProto.Grade;
            if (upgraded && OnRoomUpgraded != null)
                OnRoomUpgraded();
        }

        public void Load(RoomEntry roomEntry)
        {
            ArsenalRoomEntry entry = roomEntry.GetExtension(ArsenalRoomEntry.Ext);
            // A room entry without the arsenal extension leaves every record as it is.
            if (entry == null)
                return;

            foreach (ArsenalRoomEntry.Types.DefenceTypeState state in entry.DefenceTypesList)
            {
                DefenceTypeRecord record = _types.FirstOrDefault(type => type.Id == state.TypeId);
                if (record == null)
                    continue;
                int index = _types.IndexOf(record);
                // The record is rebuilt with the saved grade and lock, not changed in place; the
                // index keeps its place in the list.
                record = new DefenceTypeRecord(record.Data, state.Grade, state.Unlocked, _room);
                _types[index] = record;
                if (state.HasUpgradeStartTime)
                    record.MutableUpgradeState.StartUpgrade(state.UpgradeStartTime);
                // Only the saved subtype is marked applied; if no subtype has that id, none is
                // applied.
                record.ForEachSubType(subtype => subtype.SetApplied(subtype.Id == state.SelectedSubtypeId));
            }
            ShowDefences();
        }

        public void Save(RoomEntry builder)
        {
        }

        public IEnumerable<IDefenceTypeRecord> GetDefenceTypes()
        {
            return _types.Cast<IDefenceTypeRecord>();
        }

        public IDefenceTypeRecord GetDefenceType(int typeId)
        {
            return _types.FirstOrDefault(type => type.Id == typeId);
        }

        public bool IsUpgradingDefenceNow()
        {
            return _types.Any(type => type.UpgradeState.IsUpgrading());
        }

        /// <summary>
        /// Types the room's grade now allows are unlocked, and an unlocked type with no subtype in
        /// use takes its default one.
        /// </summary>
        public void AutoselectUnlockedDefences()
        {
            foreach (DefenceTypeRecord type in _types)
            {
                type.TryUnlock();
                // Types that are still locked, or that already have a subtype in use, are left
                // alone.
                if (!type.IsUnlocked().Available || type.GetSelectedSubtype() != null)
                    continue;
                DefenceSubtypeRecord subtype = type.GetDefaultSubtype();
                if (subtype != null)
                    TrySelectSubtype(subtype.Id);
            }
        }

        public void TrySelectSubtype(int subtypeId)
        {
            // The type is found through the subtype it owns; an unknown subtype id ends the call
            // without any effect.
            DefenceTypeRecord type = _types.FirstOrDefault(record => record.GetSybTypes().Any(subtype => subtype.Id == subtypeId));
            if (type == null)
                return;
            IDefenceSubtypeRecord selected = type.GetSybTypes().First(subtype => subtype.Id == subtypeId);
            string lockedDescription;
            // Selecting a subtype that is already applied, or one its restrictions forbid, sends
            // nothing and raises no event.
            if (selected.IsApplied || !selected.CheckApplyRestrictions(out lockedDescription))
                return;

            // Within the owning type, exactly the chosen subtype becomes applied and the others
            // are cleared.
            type.ForEachSubType(subtype => subtype.SetApplied(subtype.Id == subtypeId));
            Send(BaseRequest.Types.Type.SELECT_ACTIVE_DEFENCE_SUBTYPE, subtypeId, 0);
            ShowDefences();
            if (OnSelectedSubtypeChanged != null)
                OnSelectedSubtypeChanged();
        }

        /// <summary>
        /// Starts a timed upgrade of the type at its price; one type upgrades at a time.
        /// </summary>
        public void TryStartUpgrade(int typeId)
        {
            DefenceTypeRecord type = _types.FirstOrDefault(record => record.Id == typeId);
            // Only one type can be upgrading at a time, across all the types.
            if (type == null || IsUpgradingDefenceNow() || !type.IsUpgradeUnlocked().Available)
                return;
            ResourcesCollection price = type.GetUpgradePrice();
            if (!Game.Instance.Location.OurResources.HasEnoughResources(price))
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.NotEnoughResources"), ColorUtils.Warning);
                return;
            }

            // The price is taken locally before the server hears of it, and the timer starts at
            // the current server time.
            Game.Instance.Location.OurResources.DeltaResources(price.Invert());
            type.MutableUpgradeState.StartUpgrade(GameTime.ServerTime);
            Send(BaseRequest.Types.Type.UPGRADE_DEFENCE_TYPE, typeId, 0);
        }

        /// <summary>
        /// Pays diamonds for the time left of a running upgrade.
        /// </summary>
        public void TryForceUpgrade(int typeId)
        {
            DefenceTypeRecord type = _types.FirstOrDefault(record => record.Id == typeId);
            if (type == null || !type.UpgradeState.IsUpgrading())
                return;
            // The diamond cost comes only from the time the upgrade still has left.
            int diamonds = MoneyUtils.GetDiamondsToForce(type.UpgradeState.GetLeftUpdateTime(),
                ProcessTimeCost.Types.ProcessType.UPGRADE_DEFENCE_OBJECT_PROCESS);
            // The charge, the request and the finish all happen inside the callback given to
            // TryDoActionForDiamonds.
            Game.Instance.Location.OurResources.TryDoActionForDiamonds(diamonds, () =>
            {
                Game.Instance.Location.OurResources.DeltaResources(ResourceType.DIAMOND, -diamonds);
                Send(BaseRequest.Types.Type.FORCE_UPGRADE_DEFENCE_TYPE, typeId, diamonds);
                type.MutableUpgradeState.FinishUpgrade();
            });
        }

        /// <summary>
        /// Upgrades at once, paying diamonds for both the price and the upgrade time.
        /// </summary>
        public void InstantUpgrade(int typeId)
        {
            DefenceTypeRecord type = _types.FirstOrDefault(record => record.Id == typeId);
            if (type == null || IsUpgradingDefenceNow() || !type.IsUpgradeUnlocked().Available)
                return;
            // The cost is a resource collection that depends on the upgrade price, the full
            // upgrade time and the owner's throne room grade; only its DIAMOND entry is sent.
            ResourcesCollection diamonds = MoneyUtils.GetDiamondsToInstantUpgrade(type.GetUpgradePrice(),
                type.GetFullUpgradeTime(), Main.Instance.Session.Owner.ThroneRoomGrade);
            if (!Game.Instance.Location.OurResources.HasEnoughResources(diamonds))
            {
                // When there is not enough, the diamond amount goes to TryDoActionForDiamonds with
                // an empty action, and nothing is charged or upgraded.
                Game.Instance.Location.OurResources.TryDoActionForDiamonds(diamonds[ResourceType.DIAMOND], () => { });
                return;
            }

            Game.Instance.Location.OurResources.DeltaResources(diamonds.Invert());
            Send(BaseRequest.Types.Type.INSTANT_UPGRADE_DEFENCE_TYPE, typeId, diamonds[ResourceType.DIAMOND]);
            type.MutableUpgradeState.InstantUpgrade();
        }

        public override void UpdateGameTime()
        {
            foreach (DefenceTypeRecord type in _types)
            {
                // Checked on every tick of game time, so a timed upgrade finishes on the first
                // tick after its time is complete.
                if (type.UpgradeState.IsUpgrading() && type.UpgradeState.IsUpgradeComplete())
                    type.MutableUpgradeState.FinishUpgrade();
            }
        }

        /// <summary>
        /// The location shows the subtypes in use around the castle.
        /// </summary>
        private void ShowDefences()
        {
            // Does nothing when there is no game, location or defences display yet.
            if (Game.Instance != null && Game.Instance.Location != null && Game.Instance.Location.Defences != null)
                Game.Instance.Location.Defences.ShowArsenal(GetDefenceTypes());
        }

        private void Send(BaseRequest.Types.Type type, int id, int diamonds)
        {
            // Outside the player's own normal location, no request is sent, but the local changes
            // made before this call stay.
            if (Game.IsNotOurNormalLocation())
                return;
            // The second number is a type id or a subtype id, depending on the request type.
            ServerConnector.Instance.Send(new ExtendedGameRequest<DefenceActionRequest>(type, DefenceActionRequest.Cmd,
                new DefenceActionRequest(_room.Id, id, diamonds)));
        }
    }
}
