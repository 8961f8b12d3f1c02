using System;
using Sh.Settings;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// A tile of an item: the count shows from two on; screens may move or scale its equipment view.
    /// </summary>
    public class EquipmentRewardSlot : BaseRewardSlot
    {
        [SerializeField] private RectTransform _equipmentViewDecorator;

        public EquipmentEntry EquipmentEntry { get; private set; }

        public void Init(Equipment equipment, EquipmentEntry equipmentEntry, int count)
        {
            EquipmentEntry = equipmentEntry;
            SetCount(count > 1 ? StringUtils.FormatInt(count) : string.Empty);
        }

        public void TryCorrectEquipmentViewDecoratorTransform(Action<RectTransform> correct)
        {
            if (_equipmentViewDecorator != null)
            {
                correct(_equipmentViewDecorator);
            }
        }
    }
}
