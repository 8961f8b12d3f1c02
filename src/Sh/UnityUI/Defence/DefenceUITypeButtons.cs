/*
 * Builds the row of defence type buttons for an arsenal room, ordered by Sort, and highlights the
 * one whose type id is passed to DisplaySelected.
 */
using System;
using System.Collections.Generic;
using Sh.Defence;
using Sh.Settings;
using Sh.UI;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Defence
{
    [Serializable]
    public class DefenceUITypeButtons
    {
        [SerializeField]
        private DefenceTypeButton _prefab;
        [SerializeField]
        private Transform _parent;

        /// <summary>
        /// Unlocked types sort before locked ones. Within a group, the lower arsenal room grade of
        /// the first grade entry comes first, then the lower id. For example, two unlocked types
        /// needing grades 2 and 1 put the grade-1 type first. GradesList must have at least one
        /// entry.
        /// </summary>
        public static int Sort(DefenceType a, bool aIsUnlocked, DefenceType b, bool bIsUnlocked)
        {
            if (aIsUnlocked != bIsUnlocked)
                return !aIsUnlocked ? 1 : -1;
            int aGrade = a.GradesList[0].ArsenalRoomGrade;
            int bGrade = b.GradesList[0].ArsenalRoomGrade;
            return aGrade != bGrade ? aGrade - bGrade : a.Id - b.Id;
        }

        public void Init(ArsenalRoom room, Action<int> selectCallback)
        {
            var datas = new List<DefenceTypeButton.Data>();
            foreach (var type in room.GetDefenceTypes())
                datas.Add(new DefenceTypeButton.Data(room, type, selectCallback));
            datas.Sort((a, b) => Sort(a.Type.Data, a.Type.IsUnlocked().Available, b.Type.Data, b.Type.IsUnlocked().Available));
            // Existing buttons are removed before the sorted ones are added.
            UIUtils.DestroyChildren(_parent);
            foreach (var data in datas)
            {
                var obj = UnityEngine.Object.Instantiate(_prefab);
                obj.Init(data);
                obj.transform.SetParent(_parent, false);
            }
        }

        public void DisplaySelected(int typeId)
        {
            for (var i = 0; i < _parent.childCount; i++)
            {
                var child = _parent.GetChild(i);
                var button = child.GetComponent<DefenceTypeButton>();
                button.SetSelected(button.TypeId == typeId);
            }
        }

        /// <summary>
        /// Returns the type id of the first button, which after Init is the first in Sort order.
        /// With no buttons it logs an error and returns 0.
        /// </summary>
        public int GetFirstDefenceType()
        {
            if (_parent.childCount == 0)
            {
                Logger.Error("GetFirstDefenceType");
                return 0;
            }
            return _parent.GetChild(0).GetComponent<DefenceTypeButton>().TypeId;
        }
    }
}
