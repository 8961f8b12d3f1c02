using System;
using System.Collections.Generic;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Screens;
using Sh.Units;
using UnityEngine;

namespace Sh.LocationState
{
    /// <summary>
    /// Base of the states of the player's own location outside the editor. It keeps the main
    /// screen's main buttons (shown while HasMainButtons) and selects what a tap hits: a unit
    /// opens its info, a room or an obstacle becomes the selected one.
    /// </summary>
    public abstract class MainStateBase : ILocationState
    {
        private static readonly List<ButtonType> MainButtons = new List<ButtonType>
        {
            ButtonType.Shop,
            ButtonType.Quests,
            ButtonType.Settings,
            ButtonType.AttackLog,
            ButtonType.EditLocation,
            ButtonType.UpdateGameAvailable
        };

        // The buttons of a selected room or obstacle, hidden when the selection ends.
        private static readonly List<ButtonType> ContextButtons = new List<ButtonType>
        {
            ButtonType.Info, ButtonType.TrainingInfo, ButtonType.RoomLevelUp, ButtonType.RoomRepair,
            ButtonType.RoomCancelUpgrade, ButtonType.RoomEditLocation, ButtonType.CustomizeCastle,
            ButtonType.ArsenalInfo, ButtonType.QuickHospitalHeal, ButtonType.SpellFactoryResurrected,
            ButtonType.SpellUpgradeFactory, ButtonType.WorkshopCraft, ButtonType.Clan, ButtonType.TrophyShopInfo,
            ButtonType.GemstoneGemstoneActionWindow, ButtonType.DecreaseTrainingByWathingAds,
            ButtonType.ForceBuild, ButtonType.ForceBuildFree, ButtonType.RemoveObstacle
        };

        protected IMutableScreenManager ScreenManager { get; private set; }

        public virtual bool SwitchToMainStateDefaultOnApplicationPause
        {
            get { return false; }
        }

        public TutorialGameStateId TutorialStateId
        {
            get { return TutorialGameStateId.TUTORIAL_GAME_STATE_DEFAULT; }
        }

        public bool DefaultCameraZoomEnabled { get; protected set; } = true;

        public bool DefaultCameraMoveEnabled { get; protected set; } = true;

        public bool RewardAnimationEnabled
        {
            get { return true; }
        }

        public bool DragAllowed
        {
            get { return true; }
        }

        protected abstract bool HasMainButtons();

        protected virtual bool SwitchToEditorAllowed()
        {
            return true;
        }

        /// <summary>
        /// Runs before the action of any main button.
        /// </summary>
        protected virtual void AnyButtonClick()
        {
        }

        public virtual bool TryForceExitOnShowWindow()
        {
            return false;
        }

        public virtual bool ContainsContextButtons()
        {
            return false;
        }

        public virtual void DisableContextButtons()
        {
            MainScreen mainScreen = Game.Instance.GetMainScreen();
            foreach (ButtonType buttonType in ContextButtons)
            {
                mainScreen.DisableButton(buttonType);
            }
            mainScreen.ClearContextButtons();
        }

        public void Init(IMutableScreenManager screenManager)
        {
            ScreenManager = screenManager;
            // The main states play on the main screen; it is shown once, when the first one
            // enters.
            ScreenManager.ShowScreen<MainScreen>();
        }

        /// <summary>
        /// Only the main buttons: a state with context buttons adds its own after this.
        /// </summary>
        public virtual void OnEnter()
        {
            EnableMainButtons();
        }

        public virtual void OnExit()
        {
            DisableMainButtons();
            DisableContextButtons();
        }

        public void OnLocationDestroy()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void OnStartPress(Vector2 screenPosition, int touchId)
        {
        }

        public virtual void OnEndPress(Vector2 screenPosition, int touchId)
        {
        }

        public virtual void OnLocationClick(Vector2 screenPosition)
        {
            TrySelectObject(screenPosition);
        }

        public virtual void OnLocationDoubleClick(Vector2 screenPosition)
        {
        }

        public virtual void StartDrag(Vector3 position, Vector2 screenPosition, int touchId)
        {
        }

        public virtual void ContinueDrag(Vector3 position, Vector2 screenPosition, int touchId)
        {
        }

        public virtual void EndDrag(Vector3 worldPosition, Vector2 screenPosition, int touchId)
        {
        }

        public virtual void CancelDrag(Vector3 position, Vector2 screenPosition, int touchId)
        {
        }

        public virtual void OnConstructionComplete(RoomBase room, RoomEntry.Types.BuildType buildType, bool stacked)
        {
        }

        public virtual void OnStacked(List<RoomBase> stackedRooms, RoomBase finalRoom)
        {
        }

        public virtual void RefreshMainButtons()
        {
            EnableMainButtons();
        }

        private void EnableMainButtons()
        {
            if (!HasMainButtons())
            {
                DisableMainButtons();
                return;
            }

            MainScreen mainScreen = Game.Instance.GetMainScreen();
            foreach (ButtonType buttonType in MainButtons)
            {
                // Re-enabling adds listeners, so the old ones are removed first.
                mainScreen.DisableButton(buttonType);
                if (buttonType == ButtonType.EditLocation && !CanOpenEditor(false))
                    continue;
                if (buttonType == ButtonType.UpdateGameAvailable && !ClientVersionCommand.IsUpdateInStoreAvailable)
                    continue;
                ButtonType type = buttonType;
                mainScreen.EnableButton(type, new List<Action> { AnyButtonClick, () => OnMainButtonClick(type) });
            }
        }

        protected void DisableMainButtons()
        {
            MainScreen mainScreen = Game.Instance.GetMainScreen();
            foreach (ButtonType buttonType in MainButtons)
            {
                mainScreen.DisableButton(buttonType);
            }
        }

        /// <summary>
        /// Hides the unit and room info panels of the main screen, leaving the screen itself.
        /// </summary>
        protected void ShowMainScreenOnly()
        {
            MainScreen mainScreen = Game.Instance.GetMainScreen();
            mainScreen.HideUnitInfo();
            mainScreen.HideRoomInfo();
        }

        /// <summary>
        /// The editor opens in the normal location, from a state that allows it, once the throne
        /// room is high enough; showMessage tells the player why it doesn't.
        /// </summary>
        protected bool CanOpenEditor(bool showMessage)
        {
            if (!SwitchToEditorAllowed() || Game.IsNotOurNormalLocation() || Game.Instance.Location.Editor.IsActive)
                return false;
            if (Game.Instance.Location.EditorIsAvailableByThroneRoomGrade())
                return true;
            if (showMessage)
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.LocationEditor.Alert.NotAvailable"));
            return false;
        }

        /// <summary>
        /// The throne room's editor button.
        /// </summary>
        protected void EditLocation()
        {
            if (CanOpenEditor(true))
                Game.Instance.Location.Editor.Open();
        }

        /// <summary>
        /// The throne room's button for the castle's look, when customizing is available.
        /// </summary>
        protected void CustomizeCastle()
        {
            if (Game.Instance.Location.CustomizeCastleManager.CheckCustomizeAvailability())
                Game.Instance.Location.CustomizeCastleManager.ShowUi();
        }

        private void OnMainButtonClick(ButtonType buttonType)
        {
            switch (buttonType)
            {
                case ButtonType.Shop:
                    Game.Instance.Location.SetState(new MainStateShop());
                    break;
                case ButtonType.Quests:
                    Main.Instance.GuiManager.ShowDialog<QuestDialog>();
                    break;
                case ButtonType.Settings:
                    Main.Instance.GuiManager.ShowDialog<SettingsDialog>();
                    break;
                case ButtonType.AttackLog:
                    Main.Instance.GuiManager.ShowDialog<AttackLogDialog>();
                    break;
                case ButtonType.EditLocation:
                    EditLocation();
                    break;
                case ButtonType.UpdateGameAvailable:
                    Main.Instance.GuiManager.ShowDialog<UpdateGameDialog>();
                    break;
            }
        }

        /// <summary>
        /// A unit is looked for first, then a room, then an obstacle.
        /// </summary>
        protected bool TrySelectObject(Vector2 screenPosition)
        {
            return TrySelectUnit(screenPosition) || TrySelectRoom(screenPosition) || TrySelectObstacle(screenPosition);
        }

        protected virtual bool TrySelectUnit(Vector2 screenPosition)
        {
            Unit unit = Game.Instance.Location.Units.SelectionHelper.FindCycled(screenPosition);
            if (unit == null || !Game.Instance.TouchHandler.IsInputAllowed(unit.gameObject))
                return false;

            if (unit.IsChild())
                Main.Instance.GuiManager.ShowDialog<ChildInfoDialog>().Init(unit);
            else
                Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>().Init(unit);
            return true;
        }

        protected virtual bool TrySelectRoom(Vector2 screenPosition)
        {
            RoomBase room = Game.Instance.Location.Rooms.GetInScreenPosition(screenPosition);
            if (room == null || !Game.Instance.TouchHandler.IsInputAllowed(room.gameObject))
                return false;

            Game.Instance.Location.SetState(MainStateSelectedRoom.Create(room));
            return true;
        }

        protected virtual bool TrySelectObstacle(Vector2 screenPosition)
        {
            GameObject obstacle = Game.Instance.Location.Obstacles.GetInScreenPosition(screenPosition);
            if (obstacle == null)
                return false;

            Game.Instance.Location.SetState(MainStateSelectedObstacle.Create(obstacle));
            return true;
        }
    }
}
