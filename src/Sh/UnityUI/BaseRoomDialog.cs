/*
 * Dialog bound to one room. Init optionally shows resources, stores the room, notifies RoomSet
 * listeners and subscribes to the room's RefreshRoom so the dialog hides when it fires. It then
 * fills the header and calls the overridable parameterless Init hook, while Hide removes the
 * subscription again.
 */
using System;
using System.Text;
using Sh.Rooms;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class BaseRoomDialog : BaseDialogWithResources
    {
        [SerializeField]
        private RectTransform headerParent = null;
        [SerializeField]
        private RoomHeader headerPrefab = null;
        [SerializeField]
        protected Text header = null;

        protected RoomBase room;
        protected bool _showResources = true;

        public Action<RoomBase> RoomSet;
        public bool IsRoomSet { get { return room != null; } }

        public void Init(RoomBase room)
        {
            if(_showResources) ShowResources();

            this.room = room;
            RoomSet.SafeInvoke(room);

            room.RefreshRoom += Close;

            if (headerPrefab != null)
            {
                // When a header prefab is set, a new header is created under headerParent, or
                // under the dialog if headerParent is unset, and its Text replaces the serialized
                // one.
                header = Instantiate(headerPrefab, headerParent != null ? headerParent : transform, false).GetComponent<RoomHeader>().Header;
            }

            if (header != null)
            {
                var sb = new StringBuilder();
                sb.Append(Localization.Get(room.Room.Name));
                // The localized grade label and GradeToDisplay are appended in parentheses only
                // when the room is not broken.
                if (!room.IsBroken())
                {
                    sb.Append(" (" + Localization.Get("LID.Rooms.Grade") + " " + room.GradeToDisplay + ")");
                }

                header.text = sb.ToString();
            }

            Init();
        }

        protected virtual void Init()
        {
        }

        private void Close()
        {
            Hide();
        }

        public override void Hide(bool immediate = false)
        {
            base.Hide(immediate);
            // The subscription is removed after base.Hide has already started the hide.
            if (room != null && room.RefreshRoom != null)
                room.RefreshRoom -= Close;
        }
    }
}
