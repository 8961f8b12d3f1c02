/*
 * Shows the resources returned for cancelling a room's construction or upgrade and, when the
 * player confirms, cancels it unless workers are still in the room or, for a new construction,
 * removing the room would cut the location apart. Init must run first. It stores the helper and
 * works out the price that OnOkClick later passes to CancelGrade. For a construction the price
 * comes from the room's shop good; for any other build type it is the room's upgrade price. Each
 * amount is shown at half its value.
 */
using System.Linq;
using Scripts.UnityUI.Dialogs;
using Sh;
using Sh.ResourceLoading.Icons;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Scripts.UnityUI.Dialogs
{
    public class CancelRoomConstructionDialog : BaseDialog
    {
        [SerializeField] private RectTransform _pricesContainer;
        [SerializeField] private PriceView _pricePrefab;

        private RoomGradeHelper _helper;
        private Sh.Settings.Resources _cancelPrice;

        public void Init(RoomGradeHelper helper)
        {
            _helper = helper;
            // Reset so that a reused dialog does not keep the price of a previously shown room.
            _cancelPrice = null;

            var buildState = helper.GetBuildState();
            var buildType = buildState.GetBuildType();

            if (buildType == Sh.ServerInteraction.RoomEntry.Types.BuildType.CONSTRUCT)
            {
                var room = DataHelper.Shop.GetShopGoodWithRoom(helper.Room.Id);
                if (room != null)
                {
                    _cancelPrice = room.GetPrice().ToData();
                }
                else
                {
                    // The price stays null here, so no price views are built and CancelGrade later
                    // receives null.
                    Logger.Error($"CancelRoomConstructionDialog.Init no room");
                }
            }
            else
            {
                _cancelPrice = helper.Room.UpgradePrice;
            }

            // With no price the dialog still opens, showing an empty price list, and OK still
            // works.
            if (_cancelPrice == null)
                return;

            foreach (var resourceValue in _cancelPrice.ValuesList)
            {
                var priceView = Instantiate(_pricePrefab);
                // Shows half of each resource amount, for example 300 is shown as 150. The full,
                // unhalved price object is what OnOkClick passes on.
                priceView.Init(resourceValue.Type, resourceValue.Value / 2, false, true, true);
                // Passing false keeps the prefab's local layout instead of its world position
                // under the container.
                priceView.transform.SetParent(_pricesContainer, false);
            }
        }

        public void OnOkClick()
        {
            // With no build state there is nothing to cancel, so the dialog just closes.
            if (_helper.GetBuildState() == null)
            {
                Hide(false);
                return;
            }

            // Cancelling is refused while the room has workers; the dialog stays open after the
            // warning.
            if (_helper.RoomBase.GetWorkers() != null && _helper.RoomBase.GetWorkers().Any())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Window.CancelUpgrade.MoveWorkers"), ColorUtils.Warning);
                return;
            }

            // Only constructions get the connectivity check; upgrades cancel without it.
            if (_helper.GetBuildState().GetBuildType() == RoomEntry.Types.BuildType.CONSTRUCT && LocationWillBreak())
            {
                var dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
                dialog.InitOkDialog(
                    Localization.Get("LID.Attention"),
                    Localization.Get("LID.WIndow.CancleUpgrade.Locationbreak"),
                    Localization.Get("LID.Ok"));
                // The warning replaces this dialog, and nothing is cancelled.
                Hide();
                return;
            }

            Game.Instance.Location.Rooms.CancelGrade(_helper.RoomBase, _cancelPrice);

            Hide(false);
        }

        /// <summary>
        /// Clones the location graph, removes the room, and checks that a room still sits at the
        /// origin and that every other room can be reached from it. Returns true if the origin room
        /// is gone or if any path is missing.
        /// </summary>
        private bool LocationWillBreak()
        {
            // Works on a clone so the live graph is left untouched by the trial removal.
            var newLocationGraph = Game.Instance.Location.Rooms.LocationGraph.Clone();
            newLocationGraph.RemoveRoom(_helper.RoomBase);

            // The room at the world origin is the start of every path; if that was the removed
            // room, the location counts as broken.
            var room = newLocationGraph.GetRoom(new Vector3(0, 0, 0));
            if (room == null)
            {
                return true;
            }

            // Iterates the live room list, but paths are searched in the trimmed clone.
            var points = Game.Instance.Location.Rooms;
            foreach (var roomBase in points)
            {
                if (roomBase.Id == _helper.RoomBase.Id)
                    continue;

                // Path ends sit at the horizontal middle of each room at its floor height, with z
                // fixed at 1; a room at x=4 and 6 m wide gives x=7.
                var fromPoint = new Vector3(
                                            room.transform.position.x + room.GetWidthInMeters() / 2,
                                            room.transform.position.y,
                                            1f);
                var toPoint = new Vector3(
                                            roomBase.transform.position.x + roomBase.GetWidthInMeters() / 2,
                                            roomBase.transform.position.y,
                                            1f);

                var buildingPath = newLocationGraph.GetPath(fromPoint, toPoint);
                if (buildingPath == null)
                {
                    return true;
                }
            }

            // Every remaining room is reachable from the origin room.
            return false;
        }

        public void OnCancelClick()
        {
            Hide(false);
        }
    }
}
