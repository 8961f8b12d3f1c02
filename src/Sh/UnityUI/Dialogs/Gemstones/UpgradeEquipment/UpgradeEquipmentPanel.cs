using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.Rooms.Gemstomes;
using Sh.ServerInteraction;
using Sh.Storage;
using Sh.UnityUI.Dialogs.Tourney;

namespace Sh.UnityUI.Dialogs.Gemstones.UpgradeEquipment
{
    /// <summary>
    /// The room's panel that sets a loose gem into a free gem slot of an item in storage (its Use)
    /// and takes a set gem out of it again (its Extract); each change goes to the server.
    /// </summary>
    public class UpgradeEquipmentPanel : GemstonesEnchantmentPanel
    {
        private StoredEquipment _equipment;

        internal override EnchantmentPanelType Type
        {
            get { return EnchantmentPanelType.UpgradeEquipment; }
        }

        internal override void Init([UsedImplicitly] GemstonesRoom gemstonesRoom)
        {
            Init();
        }

        public override bool HasInfoAndBackButton()
        {
            return true;
        }

        public override void PrepareInfoTooltip(SimpleTooltipWithHeaderLeftAligned tooltip)
        {
            tooltip.Init(Localization.Get("LID.GemstonesDialog.EquipmentUpgrade.Tooltip.Caption"),
                Localization.Get("LID.GemstonesDialog.EquipmentUpgrade.Tooltip.Text"));
        }

        /// <summary>
        /// The item is the first one in storage with gem slots (nothing in the room picks another);
        /// its set gems are shown selected, with their stat view, so that they offer Extract.
        /// </summary>
        private void Init()
        {
            _equipment = Game.Instance.Location.Storage.Equipments.FirstOrDefault(e => !e.Entry.GemstoneSlotsNullOrEmpty);
            InitGemstones();
            foreach (GemstoneData gemstone in Gemstones.Where(g => g.Equipment != null && g.Equipment == _equipment))
            {
                gemstone.SetState(GemstoneData.StateType.Selected);
                gemstone.NeedShowStatView = true;
                gemstone.OnExtract += ExtractGemstone;
            }
        }

        private int GetFreeSlotId()
        {
            for (int i = 0; i < _equipment.Entry.GemstoneSlotsList.Count; i++)
            {
                if (_equipment.Entry.GemstonesList.All(slot => slot.SlotId != i))
                {
                    return i;
                }
            }

            return -1;
        }

        protected override void SelectGemstone(GemDragItemData gemstone)
        {
            var gemstoneData = (GemstoneData) gemstone;
            gemstoneData.SetEquipmentSlotId(GetFreeSlotId());
            GemstonesCommands.SendInsertGemstoneRequest(_equipment, gemstoneData);
            Utils.Log.Logger.Log("[STORAGE_OPERATION] remove gemstone by insert into equipment");
            Game.Instance.Location.Storage.Remove(gemstoneData.Gemstone.Index, 1);
            SetGemstonesInEquipment(new List<GemstoneData> { gemstoneData }, _equipment);
            Init();
        }

        protected override void RemoveGemstone(GemDragItemData gemstone)
        {
        }

        private void ExtractGemstone(GemstoneData gemstone)
        {
            GemstonesCommands.SendExtractGemstoneRequest(gemstone);
            ExtractGemstoneFromItemOperator.PerformFromStorage(new List<int> { gemstone.GetEquipmentSlotIndex() }, gemstone.Equipment);
            Init();
        }

        public override void RefreshBeforeRender(GemstoneData gem)
        {
        }

        public override bool ShouldRenderTransparent(GemstoneData gem)
        {
            return false;
        }

        public override bool IsDraggable(GemstoneData gem)
        {
            return false;
        }

        /// <summary>
        /// A loose gem is used while the item has a free slot.
        /// </summary>
        public override bool ShouldAddUseButton(GemstoneData gem)
        {
            return !gem.IsInEquipment() && _equipment != null && GetFreeSlotId() >= 0;
        }

        public override bool ShouldShowSimpleTooltipOnClick(GemstoneData gem)
        {
            return false;
        }

        public override string GetLocalizedSimpleTooltipText(GemstoneData gem)
        {
            return string.Empty;
        }
    }
}
