/*
 * Fills the progress section of an arsenal room's upgrade dialog with defence information.
 * InitProgressPanel picks a layout from the room's grade and whether its upgrade is restricted. At
 * grade 1 the action becomes a repair and only newly unlocked subtypes are listed. Otherwise a
 * progress bar compares how many defence types the current, next and maximum grades allow, and the
 * new subtypes are added only when the upgrade is permitted.
 */
using System.Collections.Generic;
using Sh.Defence;
using Sh.Rooms;
using Sh.Settings;
using Sh.UnityUI.Dialogs;
using UnityEngine;

namespace Sh.UnityUI.Defence
{
    public class ArsenalUpgradeDialog : ProgressUpgradeRoomDialog
    {
        [SerializeField]
        private IconWithTooltip _defenceTypePrefab;
        [SerializeField]
        private RectTransform _defence;
        [SerializeField]
        private RectTransform _defenceTypeContainer;

        protected override void InitProgressPanel()
        {
            // Grade 1 reuses the upgrade button as a repair action with the progress bar hidden,
            // and a restricted repair also hides the defence section.
            if (room.Room.Grade == 1)
            {
                _upgradeRoom.SetUpgradeButtonLabel(Localization.Get("LID.ContextAction.Repair"));;
                _progressPanel.Panel.Disable();
                if (!_upgradeRoom.UpgradeRestricted())
                    InitRepairAvailiable();
                else
                {
                    DisableDefence();
                }
            }
            else
            {
                if (_upgradeRoom.UpgradeRestricted())
                    InitUpgradeNotAvailiable();
                else
                    InitUpgradeAvailiable();
            }
        }

        private void InitUpgradeNotAvailiable()
        {
            _progressPanel.DisableDescription();
            DisableDefence();
            InitProgress();
        }

        private void InitProgress()
        {
            // The maximum-grade, current and next-grade type counts go to SetProgress in that
            // order. For example, 2 current and 3 next types make the extra text read "+1", and
            // equal counts hide it.
            IList<DefenceType> prevTypes = DataHelper.DefenceData.GetAvailableTypesForRoom(room.Room);
            IList<DefenceType> nextTypes =
                DataHelper.DefenceData.GetAvailableTypesForRoom(DataHelper.GetRoom(room.Room.Id, room.Room.Grade + 1, room.Room.StackSize));
            IList <DefenceType> maxTypes = DataHelper.DefenceData.GetAvailableTypesForRoom(DataHelper.GetRoomMaxGrade(room.Room));

            _progressPanel.Panel.SetProgress(maxTypes.Count, prevTypes.Count, nextTypes.Count);
            if (prevTypes.Count == nextTypes.Count)
                _progressPanel.Panel.HideNextText();
            else
            {
                _progressPanel.Panel.SetNextText("+" + (nextTypes.Count - prevTypes.Count));
            }
        }

        private void InitUpgradeAvailiable()
        {
            DisableWarning();
            InitProgress();
            InitDefenceTypes();
        }

        private void InitRepairAvailiable()
        { 
            DisableWarning();
            InitDefenceTypes();
        }

        private void InitDefenceTypes()
        {
            IList<DefenceSubtype> types = GetTypeIcons(room);
            // With no new subtypes the method returns before touching the panel, so the
            // description and mid container keep whatever state earlier steps gave them.
            if (types.Count <= 0)
                return;
            _progressPanel.DisableDescription();
            _progressPanel.MidContainer.gameObject.SetActive(true);
            _defence.gameObject.SetActive(true);
            // Parenting with worldPositionStays false lets the defence block take its layout from
            // the mid container instead of keeping its world position.
            _defence.SetParent(_progressPanel.MidContainer, false);
            foreach (var type in GetTypeIcons(room))
            {
                // Each new subtype gets its own tooltip icon, instantiated into the type container
                // with its local layout kept.
                var section = Instantiate(_defenceTypePrefab, _defenceTypeContainer, false);
                section.Init(type.Icon, type.Name, false);
            }
        }

        /// <summary>
        /// Lists the subtypes that the next grade brings and the current grade lacks, by looking up
        /// each key of the next-grade map that is missing from the current-grade map. For example,
        /// current keys {1, 2} and next keys {1, 2, 5} yield only subtype 5, and an empty list
        /// means nothing new.
        /// </summary>
        private static IList<DefenceSubtype> GetTypeIcons(RoomBase room)
        {
            IList<DefenceSubtype> list = new List<DefenceSubtype>();
            var prevId = DataHelper.DefenceData.GenerateMaximumSubtypeToGrade(room.Room, room.Room.Grade);
            var nextId = DataHelper.DefenceData.GenerateMaximumSubtypeToGrade(
                DataHelper.GetRoom(room.Room.Id, room.Room.Grade + 1, room.Room.StackSize), room.Room.Grade + 1);
            foreach (var keyValue in nextId)
            {
                if (!prevId.ContainsKey(keyValue.Key))
                {
                    var defenceType = DataHelper.DefenceData.GetSubtype(keyValue.Key);
                    list.Add(defenceType);
                }
            }
            return list;
        }

        /// <summary>
        /// Hides the whole mid container, which also holds the defence block once InitDefenceTypes
        /// has moved it there.
        /// </summary>
        public void DisableDefence()
        {
            _progressPanel.MidContainer.gameObject.SetActive(false);
        }
    }
}
