using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.UnityUI.Dialogs.Trophy;

namespace Sh.Trophy
{
    /// <summary>
    /// The location's trophies state as the server sends it (location load, scout, trophy state
    /// updates): the pedestals of the trophy room and the trophies on them.
    /// </summary>
    public class TrophyManager
    {
        public event Action PedestalChanged;

        public Dictionary<int, TrophyPedestal> Pedestals { get; private set; }

        private TrophiesInfo _info;
        private TrophyRoom _room;

        /// <summary>
        /// The player's trophies by id.
        /// </summary>
        public Dictionary<int, PlayerTrophy> Trophies { get; private set; }

        public TrophyManager()
        {
            Pedestals = new Dictionary<int, TrophyPedestal>();
            Trophies = new Dictionary<int, PlayerTrophy>();
        }

        /// <summary>
        /// The location's trophy room, which shows the new-trophies marker.
        /// </summary>
        public void InitRoom(TrophyRoom room)
        {
            _room = room;
        }

        /// <summary>
        /// The room shows its new-trophies marker while there are new trophies, and drops it when
        /// there are none.
        /// </summary>
        public void CheckRestrictions()
        {
            if (_room == null)
                return;
            if (HasNewTrophies())
                _room.SetNewTrophiesAvailable();
            else
                _room.ClearNewTrophiesDisplay();
        }

        public bool HasNewTrophies()
        {
            return Trophies.Values.Any(t => t.IsNew);
        }

        public List<PlayerTrophy> GetTrophiesToOpen()
        {
            return Trophies.Values.Where(t => t.IsNew).ToList();
        }

        /// <summary>
        /// Opening the new trophies: the server is told all their grades are claimed, and they stop
        /// being new.
        /// </summary>
        public void ClaimNewTrophies()
        {
            foreach (var trophy in GetTrophiesToOpen())
                trophy.IsNew = false;
            ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.CLAIM_ALL_TROPHIES_GRADES));
            CheckRestrictions();
        }

        /// <summary>
        /// The model of the trophy's current grade (of its first grade while the player has none).
        /// </summary>
        public string GetTrophyModelName(int trophyId)
        {
            PlayerTrophy trophy;
            Trophies.TryGetValue(trophyId, out trophy);
            return new TrophyData(DataHelper.Trophy.GetTrophyById(trophyId), trophy).ModelName;
        }

        public void RemoveTrophyFromPedestal(int trophyId)
        {
            foreach (var pedestal in Pedestals.Values.Where(p => p.TrophyId == trophyId))
                pedestal.TrophyId = null;
            ServerConnector.Instance.Send(new ExtendedGameRequest<RemoveTrophyFromPedestalRequest>(BaseRequest.Types.Type.REMOVE_TROPHY_FROM_PEDESTAL,
                RemoveTrophyFromPedestalRequest.Cmd, new RemoveTrophyFromPedestalRequest(trophyId)));
            if (PedestalChanged != null)
                PedestalChanged();
        }

        /// <summary>
        /// A trophy stands on one pedestal at a time, so it leaves the one it stood on.
        /// </summary>
        public void PutTrophyOnPedestal(int trophyId, int pedestalId)
        {
            foreach (var pedestal in Pedestals.Values.Where(p => p.TrophyId == trophyId))
                pedestal.TrophyId = null;
            Pedestals[pedestalId].TrophyId = trophyId;
            ServerConnector.Instance.Send(new ExtendedGameRequest<PutTrophyOnPedestalRequest>(BaseRequest.Types.Type.PUT_TROPHY_ON_PEDESTAL,
                PutTrophyOnPedestalRequest.Cmd, new PutTrophyOnPedestalRequest(trophyId, pedestalId)));
            if (PedestalChanged != null)
                PedestalChanged();
        }

        /// <summary>
        /// The whole state: pedestals and trophies are replaced by the server's; a trophy whose
        /// grade is not claimed yet is new.
        /// </summary>
        public void Init(TrophiesInfo info)
        {
            _info = info;
            Pedestals.Clear();
            foreach (var pedestal in info.PedestalsList)
                Pedestals[pedestal.PedestalId] = new TrophyPedestal(pedestal.PedestalId, pedestal.HasTrophyId ? pedestal.TrophyId : (int?) null, pedestal.IsOpen);
            Trophies.Clear();
            foreach (var trophy in info.TrophiesList)
                Trophies[trophy.Id] = new PlayerTrophy(trophy.Id, trophy.Grade, trophy.Progress, trophy.ReceiveTime, !trophy.Claimed);
            CheckRestrictions();
            if (PedestalChanged != null)
                PedestalChanged();
        }

        public bool HasTrophyOnPedestal(int trophyId)
        {
            return Pedestals.Values.Any(p => p.TrophyId == trophyId);
        }

        /// <summary>
        /// A pedestal given by a reward opens at once, before the server's next trophy state.
        /// </summary>
        public void ForceOpenPedestal(int pedestalId)
        {
            TrophyPedestal pedestal;
            if (Pedestals.TryGetValue(pedestalId, out pedestal))
                pedestal.IsOpen = true;
            else
                Pedestals[pedestalId] = new TrophyPedestal(pedestalId, null, true);
            if (PedestalChanged != null)
                PedestalChanged();
        }

        public void Dispose()
        {
            PedestalChanged = null;
            Pedestals.Clear();
            Trophies.Clear();
            _room = null;
        }
    }
}
