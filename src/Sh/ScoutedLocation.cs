/*
 * Represents another player's location opened for scouting or revenge, with its state taken from
 * the server's scout response. PrepareInit stores that response, and the attacker properties and
 * the reload read from it, so they need PrepareInit to have run. The attacker's resources and the
 * location owner's resources live in two separate collections. Happiness, storage, construction
 * and per-frame updates do nothing here.
 */
using System.Collections.Generic;
using Sh;
using Sh.Battle;
using Sh.Defence;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Units;
using Sh.UnityUI.GuiSystem;
using Sh.Location;

namespace Sh
{
	public class ScoutedLocation : BaseLocation
	{
		private ScoutPlayerResponse _scoutInfo;

		public ScoutedLocation(IMutableScreenManager screenManager, CustomizeCastleManager customizeCastle) : base(screenManager, customizeCastle)
		{
		}

		public override LocationType Type
		{
			get
			{
				// Revenge needs a start time that is both set and above zero. A missing response
				// or a time of 0 gives Pvp.
				return _scoutInfo != null && _scoutInfo.HasRevengedBattleStartTime && _scoutInfo.RevengedBattleStartTime > 0
					? LocationType.Revenge
					: LocationType.Pvp;
			}
		}

		public TravelMapResponse.Types.PvpPoint PvpPoint { get; private set; }

		public PvpPointInfo PvpPointInfo
		{
			get { return _scoutInfo.PvpPointInfo; }
		}

		public int AttackerMaxSquadSize
		{
			get { return _scoutInfo.AttackerInfo.MaxSquadSize; }
		}

		public IList<UnitEntry> AttackerUnits
		{
			get { return _scoutInfo.AttackerUnitsList; }
		}

		public int AttackerThroneLevel
		{
			get { return _scoutInfo.AttackerInfo.ThroneLevel; }
		}

		public int AttackerHospitalLevel
		{
			get { return _scoutInfo.AttackerInfo.HospitalLevel; }
		}

		public IList<SpellInfo> AttackerSpells
		{
			get { return _scoutInfo.AttackerInfo.SpellsInfoList; }
		}

		public int AttackerHospitalStackSize
		{
			get { return _scoutInfo.AttackerInfo.HospitalStackSize; }
		}

		protected override void PrepareInit(LocationData locationData)
		{
			// A direct cast, so data of another type throws InvalidCastException.
			_scoutInfo = ((ScoutLocationData)locationData).ScoutInfo;

			PvpPoint = Main.Instance.Session.TravelMap.PvP.GetPvpPointByTravelPointId(_scoutInfo.PvpPointInfo.PvpPointId);

			// The session owner is updated from the attacker's info, not from the scouted
			// location.
			Main.Instance.Session.Owner.UpdateFromVisitorInfo(_scoutInfo.AttackerInfo);

			OurResources = new LocationResourcesCollection();

			LocationOwnerResources = new LocationResourcesCollection();
		}

		protected override void InitResources(LocationData locationData)
		{
			// Our collection gets the attacker's own resources and capacity, while the owner
			// collection gets the scouted location's resources.
			OurResources.InitOurResourcesInVisit(_scoutInfo.AttackerInfo.Resources,
				_scoutInfo.AttackerInfo.ResourcesCapacity);
			LocationOwnerResources.InitForeignResourcesInVisitedLocation(
				ResourcesCollection.CreateFromData(locationData.Location.Resources));

			TrophyManager.Init(((ScoutLocationData) locationData).TrophiesInfo);
		}

		public void ReloadLocation()
		{
			if (Type == LocationType.Revenge)
			{
				// A revenge location reloads by requesting the revenge scout again with its start
				// time and the owner id. Otherwise the same PvP point is scouted again.
				BattleCommands.SendScoutRevenge(_scoutInfo.RevengedBattleStartTime, Owner.Id);
			}
			else
			{
				ScoutPlayerCommand.ScoutPlayer(PvpPointInfo.PvpPointId);
			}
		}

		protected override void InitLevelManager(LocationData locationData)
		{
			LevelManager.InitForVisit(Owner.Level);
		}

		protected override LocationDefencesDisplay CreateLocationDefencesDisplay()
		{
			return new LocationDefencesDisplay(Game.Instance.GetLocationView().GetBackgroundTransform(),
				LocationDefenceObject.PlacementType.VisitLocation);
		}

		protected override void InitHappiness(LocationData locationData)
		{
		}

		protected override void InitStorage(LocationData locationData)
		{
		}

		protected override void LoadUnits(LocationData locationData)
		{
			var unitEntries = locationData.Location.UnitsList;
			foreach (var unitEntry in unitEntries)
			{
				// Units not marked Accepted are left out of the scouted view.
				if (!unitEntry.Accepted)
				{
					continue;
				}
				Units.AddUnitFromEntry(unitEntry, true);
			}
		}

		protected override void InitGameTimeDependedBehaviours()
		{
			base.InitGameTimeDependedBehaviours();
		}

		protected override void OnInitComplete(LocationData data)
		{
		}

		public override void OnConstructionComplete(RoomBase room, RoomEntry.Types.BuildType buildType, bool instant)
		{
		}

		protected override void OnUpdate()
		{
		}
	}
}
