/*
 * Carries out a room's grade actions against the local resources, the server and the room's
 * components. Each paying action checks and deducts the price locally, sends the matching request,
 * then updates the room. A timed upgrade attaches a BuildStateHolder and tells
 * IConstructionListener components it started; an instant upgrade tells them and completes the
 * construction at once; forcing completes the existing build state's timer. Cancelling only opens
 * a dialog that receives this helper.
 */
using Scripts.UnityUI.Dialogs;
using Sh.Rooms.StateListeners;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;

namespace Sh.Rooms
{
    /// <summary>
    /// The player's actions on a room's grade: start an upgrade at its price, upgrade at once for
    /// diamonds, pay to finish a construction, or ask to cancel it.
    /// </summary>
    public class RoomGradeHelper
    {
        public RoomGradeHelper(RoomBase room)
        {
            RoomBase = room;
        }

        public RoomBase RoomBase { get; private set; }

        public Settings.Room Room
        {
            get { return RoomBase.Room; }
        }

        public BuildStateHolder GetBuildState()
        {
            return RoomBase.GetBuildState();
        }

        public static Settings.Room GetNextGrade(RoomBase room)
        {
            // The next grade's settings come from the same id and stack size, with the grade
            // raised by one.
            return DataHelper.GetRoom(room.Room.Id, room.Room.Grade + 1, room.Room.StackSize);
        }

        /// <summary>
        /// Starts the timed upgrade to the next grade, paying the upgrade price.
        /// </summary>
        public bool TryGrade()
        {
            if (!RoomBase.CanGrade())
                return false;
            // The price to upgrade is read from the current grade's settings.
            ResourcesCollection price = ResourcesCollection.CreateFromData(Room.UpgradePrice);
            if (!Game.Instance.Location.OurResources.HasEnoughResources(price))
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.NotEnoughResources"), ColorUtils.Warning);
                return false;
            }

            // Resources are deducted locally before the request is sent, with the price inverted
            // into negative deltas.
            Game.Instance.Location.OurResources.DeltaResources(price.Invert());
            ServerConnector.Instance.Send(new TutorialDependedGameRequest<ProcessRoomRequest>(BaseRequest.Types.Type.UPGRADE_ROOM,
                ProcessRoomRequest.Cmd, new ProcessRoomRequest(RoomBase.Id)));
            // The new BuildStateHolder is set to UPGRADE before the listeners are told and the
            // room is refreshed.
            RoomBase.gameObject.AddComponent<BuildStateHolder>().Init(RoomEntry.Types.BuildType.UPGRADE);
            foreach (IConstructionListener listener in RoomBase.GetComponents<IConstructionListener>())
            {
                listener.OnConstructionStarted();
            }
            RoomBase.DispatchRefresh();
            return true;
        }

        /// <summary>
        /// Upgrades to the next grade at once, paying diamonds for the price and the build time.
        /// </summary>
        public void InstantGrade()
        {
            // The diamond cost covers the upgrade price and the next grade's build time, and also
            // depends on the owner's throne room grade.
            ResourcesCollection diamonds = MoneyUtils.GetDiamondsToInstantUpgrade(ResourcesCollection.CreateFromData(Room.UpgradePrice),
                GetNextGrade(RoomBase).BuildTime, Main.Instance.Session.Owner.ThroneRoomGrade);
            if (!Game.Instance.Location.OurResources.HasEnoughResources(diamonds))
            {
                // The whole diamond amount goes to TryDoActionForDiamonds with an empty action, so
                // the room is not upgraded on this path.
                Game.Instance.Location.OurResources.TryDoActionForDiamonds(diamonds[ResourceType.DIAMOND], () => { });
                return;
            }

            Game.Instance.Location.OurResources.DeltaResources(diamonds.Invert());
            ServerConnector.Instance.Send(new ExtendedGameRequest<ProcessRoomRequest>(BaseRequest.Types.Type.INSTANT_UPGRADE_ROOM,
                ProcessRoomRequest.Cmd, new ProcessRoomRequest(RoomBase.Id)));
            foreach (IConstructionListener listener in RoomBase.GetComponents<IConstructionListener>())
            {
                listener.OnInstantUpgrade();
            }
            // No build state is attached here; the construction is reported complete straight away
            // with the UPGRADE type.
            Game.Instance.Location.OnConstructionComplete(RoomBase, RoomEntry.Types.BuildType.UPGRADE, true);
        }

        /// <summary>
        /// Finishes the construction in progress for diamonds (nothing near its end);
        /// withConfirmDialog asks first.
        /// </summary>
        public void ForceBuild(bool withConfirmDialog)
        {
            BuildStateHolder buildState = GetBuildState();
            if (buildState == null || !buildState.UnderConstruction())
                return;

            // A free force skips the dialog even when confirmation was asked for.
            if (withConfirmDialog && !DataHelper.IsForceBuildForFree(RoomBase))
            {
                // The dialog's last callback keeps it valid only while the room exists and the
                // same build state is still under construction.
                var dialog = Main.Instance.GuiManager.ShowDialog<BuyForResourceDialog>();
                dialog.InitBuyForResource(Localization.Get("LID.ForceBuild.Title"), Localization.Get("LID.ForceBuild.Descr"),
                    ResourceType.DIAMOND, GetForcePrice(buildState), () => Force(buildState), () => { },
                    () => RoomBase != null && buildState.UnderConstruction());
                return;
            }

            Force(buildState);
        }

        /// <summary>
        /// Opens the dialog that confirms the cancellation and refunds half of the price.
        /// </summary>
        public void TryCancelGrade()
        {
            if (GetBuildState() == null)
                return;
            Main.Instance.GuiManager.ShowDialog<CancelRoomConstructionDialog>().Init(this);
        }

        private int GetForcePrice(BuildStateHolder buildState)
        {
            return DataHelper.IsForceBuildForFree(RoomBase)
                ? 0
                : MoneyUtils.GetDiamondsToForce(buildState.BaseSecondsLeft(), ProcessTimeCost.Types.ProcessType.BUILD_PROCESS);
        }

        private void Force(BuildStateHolder buildState)
        {
            // The price is worked out again when Force runs, so a confirmed dialog pays for the
            // seconds left at that moment, not when it opened.
            int diamonds = GetForcePrice(buildState);
            Game.Instance.Location.OurResources.TryDoActionForDiamonds(diamonds, () =>
            {
                Game.Instance.Location.OurResources.DeltaResources(ResourceType.DIAMOND, -diamonds);
                ServerConnector.Instance.Send(new TutorialDependedGameRequest<ForceEntryRequest>(BaseRequest.Types.Type.FORCE_BUILD,
                    ForceEntryRequest.Cmd, new ForceEntryRequest(RoomBase.Id, diamonds)));
                // After deducting and sending, the build state's timer is completed locally with
                // the flag true.
                buildState.OnTimeCompleted(true);
            });
        }
    }
}
