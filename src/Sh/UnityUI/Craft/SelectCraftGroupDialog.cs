/*
 * Room dialog that lists the craft groups of the room's workshop as buttons. Init reads the active
 * craft rules from the room's WorkshopRoomStateHolder, sets the header and creates one button per
 * group. Clicking a group closes this dialog and opens CraftDialog on the first element of that
 * group.
 */
using Sh.Rooms;
using static Sh.Settings.CraftRules.Types;
using static Sh.Settings.Room.Types;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using Logger = Sh.Utils.Log.Logger;
using UnityEngine;

namespace Sh.UnityUI.Craft
{
    public class SelectCraftGroupDialog : BaseRoomDialog
    {
        #region Properties
        [SerializeField] private SelectCraftGroupButton _groupButtonPrefab;
        [SerializeField] private RectTransform _groupButtonContainer;

        public override Color BackgroundColor => Palette.Dialog.Darker;
        #endregion

        #region Fields

        private WorkshopRoomStateHolder _workshop;
        #endregion

        #region Init

        private void Awake()
        {
            // Set in Awake so the flag is already off before the base dialog shows.
            _showResources = false;
        }

        protected override void Init()
        {
            _workshop = room.GetComponent<WorkshopRoomStateHolder>();
            // Without the workshop component the dialog keeps its prefab header and gets no
            // buttons.
            if (_workshop == null)
            {
                Logger.Error("WorkshopRoomStateHolder is null!");
                return;
            }
            
            header.text = Localization.Get(_workshop.ActiveCraftRules.WorkshopHeader);

            foreach (var group in _workshop.ActiveCraftRules.ElementGroupsList)
            {
                var button = Instantiate(_groupButtonPrefab);
                button.Init(group, OnElementGroupClicked);
                // Passing false keeps the prefab's local layout under the container rather than
                // its world position.
                button.transform.SetParent(_groupButtonContainer, false);
            }
        }

        private void OnElementGroupClicked(CraftElementGroup craftElementGroup)
        {
            // A group with this icon key only shows a not-implemented message and stays on this
            // dialog.
            if (craftElementGroup.Icon == "addTypeArtifacts")
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Common.NotImplemented"));
                return;
            }
            Hide(true);
            var dialog = Main.Instance.GuiManager.ShowDialog<CraftDialog>();
            dialog.Init(room);
            // Indexing the first element needs a group with at least one element.
            dialog.Refresh(craftElementGroup.ElementsList[0], false);
        }
        #endregion

        #region Functions

        public override bool ShouldCloseChat()
        {
            return true;
        }
        public override bool ShouldBeClosedByClickOutside()
        {
            return false;
        }
        public override Vector3? CameraPosition()
        {
            // The camera target is found by room type in the current location, not taken from this
            // dialog's room field.
            var room = Game.Instance.Location.Rooms.GetRoomByType(Type.WORKSHOP);
            return room.GetCenter(); 
        }
        #endregion


    }
}
