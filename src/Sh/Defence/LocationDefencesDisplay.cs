using System.Collections.Generic;
using System.Linq;
using Sh.UnityUI.Defence;
using UnityEngine;

namespace Sh.Defence
{
    /// <summary>
    /// The defences standing around the castle (or on the battlefield): one object a defence
    /// subtype in use, placed at its type's spot of the castle's disposition when there is one; a
    /// tap on it in the player's own location opens the arsenal on it.
    /// </summary>
    public class LocationDefencesDisplay
    {
        private readonly Transform _parent;
        private readonly LocationDefenceObjectFactory _factory;
        private readonly List<ILocationDefenceObject> _objects = new List<ILocationDefenceObject>();

        public LocationDefencesDisplay(Transform parent, LocationDefenceObject.PlacementType placementType)
        {
            _parent = parent;
            LocationDefenceDisposition disposition = parent != null ? parent.GetComponentInChildren<LocationDefenceDisposition>() : null;
            _factory = disposition != null
                ? new PositionedLocationDefenceObjectFactory(disposition, OpenArsenal, placementType)
                : new LocationDefenceObjectFactory(placementType);
        }

        public ILocationDefenceObject AddDefense(IDefenceSubtypeRecord record)
        {
            ILocationDefenceObject defence = _factory.CreateForRecord(record);
            if (defence.gameObject.transform.parent == null && _parent != null)
                defence.gameObject.transform.SetParent(_parent, false);
            _objects.Add(defence);
            return defence;
        }

        /// <summary>
        /// Shows the subtypes the arsenal has in use, one a defence type.
        /// </summary>
        public void ShowArsenal(IEnumerable<IDefenceTypeRecord> types)
        {
            Clear();
            foreach (IDefenceSubtypeRecord subtype in types.Select(type => type.GetSelectedSubtype()).Where(subtype => subtype != null))
            {
                AddDefense(subtype);
            }
        }

        /// <summary>
        /// Hides the defences while a dialog shows them on its own (the arsenal).
        /// </summary>
        public void SetTemporaryHidden(bool hidden)
        {
            foreach (ILocationDefenceObject defence in _objects)
            {
                defence.gameObject.SetActive(!hidden);
            }
        }

        public void Clear()
        {
            foreach (ILocationDefenceObject defence in _objects)
            {
                defence.Destroy();
            }
            _objects.Clear();
        }

        private static void OpenArsenal(IDefenceSubtypeRecord record)
        {
            if (!Game.IsOurNormalLocation())
                return;
            Rooms.RoomBase room = Game.Instance.Location.Rooms.GetRoomByType(Settings.Room.Types.Type.ARSENAL);
            if (room != null)
                Main.Instance.GuiManager.ShowDialog<ArsenalDialog>().Init(room.GetComponent<ArsenalRoom>(), record);
        }
    }
}
