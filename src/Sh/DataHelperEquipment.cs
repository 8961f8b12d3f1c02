using System.Collections.Generic;
using Sh.Settings;

namespace Sh
{
    /// <summary>
    /// The equipment of the settings: the items, their tiers and their custom views, each by id.
    /// Unknown ids give null.
    /// </summary>
    public class DataHelperEquipment : IDataHelperElement
    {
        private readonly IMessagesDictionary<Equipment> _equipments;
        private readonly IMessagesDictionary<EquipmentTier> _tiers;
        private readonly IMessagesDictionary<EquipmentView> _views;

        public DataHelperEquipment()
        {
            _equipments = MessagesReaderFactory.CreateForRepeatedWithId(Equipment.DefaultInstance, 1186u);
            _tiers = MessagesReaderFactory.CreateForRepeatedWithId(EquipmentTier.DefaultInstance, 1194u);
            _views = MessagesReaderFactory.CreateForRepeatedWithId(EquipmentView.DefaultInstance, 1202u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _equipments.SetDataReader(reader);
            _tiers.SetDataReader(reader);
            _views.SetDataReader(reader);
        }

        public void Clear()
        {
            _equipments.Clear();
            _tiers.Clear();
            _views.Clear();
        }

        public Equipment GetEquipment(int id)
        {
            Equipment result;
            return _equipments.TryGetValue(id, out result) ? result : null;
        }

        public bool HasEquipment(int id)
        {
            return _equipments.ContainsKey(id);
        }

        public void PreloadEquipmentsRange(List<int> ids)
        {
            _equipments.PreloadRange(ids);
        }

        public EquipmentTier GetEquipmentTier(int tierId)
        {
            EquipmentTier result;
            return _tiers.TryGetValue(tierId, out result) ? result : null;
        }

        public EquipmentView GetEquipmentView(int viewId)
        {
            EquipmentView result;
            return _views.TryGetValue(viewId, out result) ? result : null;
        }

        public bool HasEquipmentView(int viewId)
        {
            return _views.ContainsKey(viewId);
        }

        /// <summary>
        /// The custom view the item wears: the entry's own view; null when it has none.
        /// </summary>
        public EquipmentView TryExtractEquipmentView(Equipment equipment, EquipmentEntry entry)
        {
            return entry.HasViewId ? GetEquipmentView(entry.ViewId) : null;
        }

        /// <summary>
        /// The tier of the item's custom view, which replaces the item's own tier in its look;
        /// null when it has no view.
        /// </summary>
        public EquipmentTier TryExtractTierFromView(Equipment equipment, EquipmentEntry entry)
        {
            var view = TryExtractEquipmentView(equipment, entry);
            return view == null ? null : GetEquipmentTier(view.TierId);
        }
    }
}
