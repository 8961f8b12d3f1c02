/*
 * Holds one squad's character id, the map point and battle slot it occupies, and the list of point
 * ids it may be placed on. It is built either from a server squad message or from raw values. The
 * only change after construction is SetRemoved, which sets point and slot to -1. Clone copies the
 * three numbers but shares the same suitable points list instance, since both constructors store
 * the list reference as given.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;

namespace Sh.Clans.ClanWars
{
    /// <summary>
    ///  Describes location of squad on map
    /// </summary>
    public class ClanWarSquadInfo
    {
        #region Constructors

        /// <summary>
        /// Takes all four values from the server squad; SuitablePointsList is stored as returned,
        /// not copied.
        /// </summary>
        public ClanWarSquadInfo(ClanWarSquad squad)
        {
            _characterId = squad.CharacterId;
            _pointId = squad.PointId;
            _slotIndexId = squad.SlotId;
            _suitablePoints = squad.SuitablePointsList;
        }


        public ClanWarSquadInfo(int characterId, int pointId, int slotIndexId, IList<int> suitablePoints)
        {
            _characterId = characterId;
            _pointId = pointId;
            _slotIndexId = slotIndexId;
            _suitablePoints = suitablePoints;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///  Squad's character Id
        /// </summary>
        public int CharacterId
        {
            get { return _characterId; }
        }


        /// <summary>
        /// Map point id. Non-unique, read-only
        /// </summary>
        public int PointId
        {
            get { return _pointId; }
        } 


        /// <summary>
        /// Squad position index in battle. Read-only 
        /// </summary>
        public int SlotIndexId
        {
            get { return _slotIndexId; }
        }

        /// <summary>
        /// Suitable points for squad
        /// </summary>
        public IList<int> SuitablePoints
        {
            get { return _suitablePoints; }
        }

        #endregion

        /// <summary>
        /// The new instance refers to the same suitable points list, so changes to that list are
        /// visible through both objects.
        /// </summary>
        public ClanWarSquadInfo Clone()
        {
            return new ClanWarSquadInfo(_characterId, _pointId, _slotIndexId, _suitablePoints);
        }


        /// <summary>
        /// -1 in both point and slot marks the squad as no longer on any map point; character id
        /// and suitable points stay unchanged.
        /// </summary>
        public void SetRemoved()
        {
            _pointId = -1;
            _slotIndexId = -1;
        }


        #region Private fields

        /// <summary>
        /// Character id and suitable points are fixed for the object's lifetime; only point and
        /// slot can change.
        /// </summary>
        private readonly int _characterId;
        private readonly IList<int> _suitablePoints;
        private int _pointId;
        private int _slotIndexId;

        #endregion
    }
}
