/*
 * Drives the location while one room is selected. Entering marks the room selected, shows its info
 * panel and enables context buttons that depend on room type, grade, damage and construction. For
 * training rooms it also subscribes to the training holder's worker and force-lock events. Clicks
 * either re-center the camera on the same room, switch to a new state built for another room, or
 * fall back to MainStateDefault. Update polls the force-build cost every frame and redraws the
 * force buttons only when that cost changes. OnExit undoes the selection, removes the
 * subscriptions and clears the room reference, so the null-guarded handlers do nothing afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.UnityUI.GuiSystem;
using Sh.Rooms;
using Sh.Rooms.HelpingComponents;
using Sh.Rooms.SpellFactory;
using Sh.ServerInteraction;
using Sh.Settings;
using static Sh.Settings.Room.Types;
using Sh.Tutorial;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.Defence;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Dialogs.Clans;
using Sh.UnityUI.Dialogs.SpellFactories;
using Sh.UnityUI.Dialogs.Gemstones;
using Sh.UnityUI.Dialogs.Trophy;
using Sh.UnityUI.Screens;
using Sh.UnityUI.Screens.MainScreenComponents;
using Sh.Units;
using Sh.Utils.Log;
using UnityEngine;
using TrainingRoomArticle = Sh.Settings.TrainingRoomArticle;
using Type = Sh.Settings.Room.Types.Type;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.LocationState
{
    public class MainStateSelectedRoom : MainStateBase
    {
        /// <summary>
        /// Set once by the constructor and cleared only in OnExit. Selecting a different room
        /// builds a new state instance through Create rather than reassigning this field.
        /// </summary>
        private Sh.Rooms.RoomBase _selectedRoom;
        /// <summary>
        /// Cached at construction and used by the type-specific button chain in
        /// RefreshContextButtons. The other checks read _selectedRoom.Room.Type directly.
        /// </summary>
        private readonly Sh.Settings.Room.Types.Type _selectedRoomType;
        /// <summary>
        /// Visible room count captured on enter and again on each click of the already selected
        /// room. A double click zooms back out to this value.
        /// </summary>
        private float _startVisibleRooms;
        /// <summary>
        /// Fetched lazily by UpdateForceButton the first time the room is seen under construction,
        /// then reused.
        /// </summary>
        private BuildStateHolder _buildHolder;
        /// <summary>
        /// -1 means no force button has been drawn yet. Any real cost, including 0, differs from
        /// it, so the next UpdateForceButton always draws.
        /// </summary>
        private int _lastForceValue = -1;
        /// <summary>
        /// Private, so Create is the only way to get an instance. The unit button map is created
        /// here because AddContextButtonForUnit writes into it.
        /// </summary>
        private MainStateSelectedRoom(RoomBase selectedRoom)
        {
            _selectedRoom = selectedRoom;
            _selectedRoomType = _selectedRoom.Room.Type;
            _trainingUnitButtons = new Dictionary<Unit, UnitTrainSpeedUpButton>();
        }

        public static MainStateSelectedRoom Create(RoomBase selectedRoom)
        {
            return new MainStateSelectedRoom(selectedRoom);
        }

        /// <summary>
        /// Acts only on the selected room, and only when input is allowed, no camera tween is
        /// running and the camera is at maximum zoom-in. It then zooms out to the stored room
        /// count.
        /// </summary>
        public override void OnLocationDoubleClick(Vector2 screenPosition)
        {
            RoomBase room = Game.Instance.Location.Rooms.GetInScreenPosition(screenPosition);
            if (room == null || room != _selectedRoom)
            {
                return;
            }

            if (!Game.Instance.TouchHandler.IsInputAllowed(room.gameObject))
            {
                return;
            }

            CameraNavigator cameraNavigator = Game.Instance.CameraNavigator;
            if (cameraNavigator.HasTween() || !cameraNavigator.InMaxZoomIn())
            {
                return;
            }

            // A stored count below 3 is raised to 3. For example, 1.5 gives 3, while 5 stays 5.
            float founded = _startVisibleRooms < 3 ? 3.0f : _startVisibleRooms;
            cameraNavigator.TweenZoomTo(founded);
        }

        /// <summary>
        /// Returns true whenever a room with allowed input was hit, whether or not the camera
        /// actually moved. It returns false when nothing was hit, so the caller can treat the click
        /// as empty.
        /// </summary>
        protected override bool TrySelectRoom(Vector2 screenPosition)
        {
            RoomBase room = Game.Instance.Location.Rooms.GetInScreenPosition(screenPosition);
            if (room == null)
            {
                return false;
            }

            if (!Game.Instance.TouchHandler.IsInputAllowed(room.gameObject))
            {
                return false;
            }

            if (room == _selectedRoom)
            {
                CameraNavigator cameraNavigator = Game.Instance.CameraNavigator;
                if (!cameraNavigator.HasTween())
                {
                    // The count is captured before tweening, so a later double click can return to
                    // the zoom level that was in place before this click.
                    _startVisibleRooms = cameraNavigator.CurrentVisibleRoomsCount();
                    if (!cameraNavigator.InMaxZoomIn())
                    {
                        // The zoom sound plays only when the camera is not yet fully zoomed in.
                        // The tween gets 1.0 in this case and 5.0 when already at maximum zoom-in.
                        Main.Instance.Audio.PlaySound(_selectedRoom.Room.ZoomSound, 1.0f);
                        cameraNavigator.TweenTo(_selectedRoom.GetCenter(), 1.0f);
                    }
                    else
                    {
                        cameraNavigator.TweenTo(_selectedRoom.GetCenter(), 5.0f);
                    }
                }
            }
            else
            {
                // Another room was hit, so this state is replaced by a new one built for that
                // room.
                Game.Instance.Location.SetState(Create(room));
            }

            return true;
        }

        /// <summary>
        /// If TrySelectObject does not handle the click, the selection is dropped by switching to
        /// MainStateDefault.
        /// </summary>
        public override void OnLocationClick(Vector2 screenPosition)
        {
            if (TrySelectObject(screenPosition))
            {
                return;
            }
            Game.Instance.Location.SetState(MainStateDefault.Instance);
        }

        /// <summary>
        /// Rebuilds all context buttons for the current room. The unit button map is cleared first,
        /// so AddContextButtonForUnit can add every worker again without duplicate-key errors.
        /// </summary>
        private void RefreshContextButtons()
        {
            _trainingUnitButtons.Clear();

            MainScreen mainScreen = Game.Instance.GetMainScreen();

            // Info is offered for any room that is neither broken nor a trophy room. The exception
            // is a finished training room, which gets TrainingInfo below instead.
            if (!_selectedRoom.IsBroken() && _selectedRoom.Room.Type != Type.TROPHY_ROOM)
            {
                if (_selectedRoom.Room.Type == Type.TRAINING && !_selectedRoom.IsUnderConstruction())
                {
                    // В случае производства info кнопки будут только в объектах юнитов
                }
                else
                {
                    mainScreen.EnableButton(ButtonType.Info, new List<Action> {OnInfoClick});
                }
            }

            // A finished training room gets a TrainingInfo button with an icon chosen by its
            // trained stat, plus one speed-up button per worker.
            if (_selectedRoom.Room.Type == Type.TRAINING)
            {
                TrainingRoomStateHolder trainingHolder = _selectedRoom.GetTraining();
                if (!_selectedRoom.IsUnderConstruction())
                {
                    var sprite =
                        Main.Instance.SpriteStorages.UnitStatIcons.GetTrainSpriteByStat(_selectedRoom.GetTraining().GetTrainStat());
                    mainScreen.EnableButton(ButtonType.TrainingInfo, new List<Action> { OnInfoClick }, sprite);

                    List<Unit> units = _selectedRoom.GetWorkers().ToList();

                    // The ad button needs both holder flags to be set and at least one worker that
                    // can still train in this room.
                    bool decreaseTrainingAvailable = trainingHolder.DecreaseTrainingAvailable &&
                                                     trainingHolder.CanWatchDecreaseVideo;
                    bool hasTrainableUnit = false;
                    for (int i = 0; i < units.Count; i++)
                    {
                        Unit unit = units[i];
                        AddContextButtonForUnit(unit);
                        if (unit.TrainInfo.CanTrainUnitInRoom())
                        {
                            hasTrainableUnit = true;
                        }
                    }

                    if (decreaseTrainingAvailable)
                    {
                        if (hasTrainableUnit)
                        {
                            mainScreen.EnableButton(ButtonType.DecreaseTrainingByWathingAds,
                                new List<Action> { OnDecreaseTrainingClick });


                            // The ad button is moved to the last sibling so it appears after the
                            // per-unit buttons. It stays enabled but is desaturated when the
                            // holder reports ads unavailable.
                            var contextButtonOpt = mainScreen.GetContextButton(ButtonType.DecreaseTrainingByWathingAds);
                            if (contextButtonOpt.HasValue)
                            {
                                var contextButton = contextButtonOpt.Value;
                                contextButton.button.transform.SetAsLastSibling();
                                var row = contextButtonOpt.Value;
                                Desaturation.SetDesaturated(row.button.gameObject,
                                    trainingHolder.DecreaseByAdsNotAvailiable);

                                var adsSettings = DataHelper.TrainingAds.GetTrainAdsSettings(trainingHolder.GetTrainStat());
                                // The label shows the time reduction configured for the owner's
                                // throne room grade. If no entry matches that grade, the label
                                // shows 0 seconds.
                                var reductionItem = adsSettings.TrainTimeReductionList.FirstOrDefault(item =>
                                    item.Throne == Main.Instance.Session.Owner.ThroneRoomGrade);
                                string decreaseTimeString = Localization.Get("LID.ContextAction.DecreaseTraining", 
                                    DateUtils.FormatSeconds(reductionItem?.Time ?? 0, 2));
                                var btn1 = contextButtonOpt.Value;
                                btn1.button.GetComponent<OneTextHolderComponent>().SetText(decreaseTimeString);
                            }
                        }
                    }
                }
            }

            RoomBase roomState = _selectedRoom.GetComponent<RoomBase>();
            if (roomState.CanGrade())
            {
                // The grade button shows Repair for a broken room and LevelUp otherwise, and
                // appears only when CanGrade allows it.
                mainScreen.EnableButton(_selectedRoom.IsBroken() ? ButtonType.RoomRepair : ButtonType.RoomLevelUp,
                    new List<Action> { OnUpgradeButtonClick });
            }

            bool isRoomUnderConstruction = roomState.IsUnderConstruction();
            if (isRoomUnderConstruction)
            {
                mainScreen.EnableButton(ButtonType.RoomCancelUpgrade, new List<Action> { OnCancelGradeClick });
                // Force buttons are drawn right away here instead of waiting for the next Update
                // poll.
                UpdateForceButton();
            }

            bool isBuildingFirstGrade = roomState.IsBuildingFirstGrade();

            // At most one branch of this chain runs. Several branches also require the room to be
            // past its first-grade build or not under construction.
            if (_selectedRoomType == Type.THRONE)
            {
                if (Game.Instance.Location.EditorIsAvailableByThroneRoomGrade())
                {
                    mainScreen.EnableButton(ButtonType.RoomEditLocation, new List<Action> { EditLocation });
                }

                // When customization is not disabled globally, the button is always shown. It is
                // only desaturated when the manager reports customization unavailable.
                if (!GameSettings.DisableCastleCustomizations)
                {
                    mainScreen.EnableButton(ButtonType.CustomizeCastle, new List<Action> { CustomizeCastle });
                    var contextButtonOpt = mainScreen.GetContextButton(ButtonType.CustomizeCastle);
                    if (contextButtonOpt.HasValue)
                    {
                        Desaturation.SetDesaturated(contextButtonOpt.Value.button.gameObject,
                            !Game.Instance.Location.CustomizeCastleManager.IsCustomizeAvailable());
                    }
                }
            }
            else if (_selectedRoomType == Type.ARSENAL)
            {
                if (!_selectedRoom.IsBroken())
                {
                    mainScreen.EnableButton(ButtonType.ArsenalInfo, new List<Action> { OnArsenalClick });
                }
            }
            else if (_selectedRoomType == Type.HOSPITAL)
            {
                // The hospital button is added regardless of damage or construction state.
                mainScreen.EnableButton(ButtonType.QuickHospitalHeal, new List<Action> { OnGlobalHeallingClick });
            }
            else if (!isBuildingFirstGrade && _selectedRoomType == Type.SPELL_FACTORY)
            {
                mainScreen.EnableButton(ButtonType.SpellFactoryResurrected, new List<Action> { OnSpellFactoryClick });
            }
            else if (!isRoomUnderConstruction && _selectedRoomType == Type.SPELL_UPGRADE_FACTORY)
            {
                mainScreen.EnableButton(ButtonType.SpellUpgradeFactory, new List<Action> { OnSpellUpgradeFactoryClick });
            }
            else if (!isRoomUnderConstruction && _selectedRoomType == Type.WORKSHOP)
            {
                mainScreen.EnableButton(ButtonType.WorkshopCraft, new List<Action> { OnCraftClick });
            }
            else if (!isBuildingFirstGrade && _selectedRoomType == Type.CLAN_HALL)
            {
                mainScreen.EnableButton(ButtonType.Clan, new List<Action> { OnClanClick });
            }
            else if (!isBuildingFirstGrade && _selectedRoomType == Type.TROPHY_ROOM)
            {
                // Trophy rooms were excluded from the generic Info button above; this is their
                // only info-style entry.
                mainScreen.EnableButton(ButtonType.TrophyShopInfo, new List<Action> { OnTrophyClick });
            }
            else if(!isBuildingFirstGrade && _selectedRoomType == Type.GEMSTONE_ROOM)
            {
                mainScreen.EnableButton(ButtonType.GemstoneGemstoneActionWindow, new List<Action> { OnGemstoneClick });
            }

            // This runs last, so the free force-build button enabled above can be found and
            // pointed at.
            TryShowNavigationToFreeUpgrade();
        }
        
        /// <summary>
        /// Handler for the holder's force-lock event. It returns early when no location or main
        /// screen exists. It recounts trainable workers and removes the ad button when none remain.
        /// Otherwise it moves the button to the end and updates its desaturation.
        /// </summary>
        private void OnTrainingForceLockChanged()
        {
            if (!Game.LocationExists())
            {
                return;
            }
            MainScreen mainScreen = Game.Instance.GetMainScreen();
            if (mainScreen == null)
            {
                return;
            }

            if (_selectedRoom.Room.Type == Type.TRAINING)
            {
                TrainingRoomStateHolder trainingHolder = _selectedRoom.GetTraining();
                if (!_selectedRoom.IsUnderConstruction())
                {
                    List<Unit> units = _selectedRoom.GetWorkers().ToList();

                    bool hasTrainableUnit = false;
                    for (int i = 0; i < units.Count; i++)
                    {
                        Unit unit = units[i];
                        if (unit.TrainInfo.CanTrainUnitInRoom())
                        {
                            hasTrainableUnit = true;
                        }
                    }

                    var contextButtonOpt = mainScreen.GetContextButton(ButtonType.DecreaseTrainingByWathingAds);
                    if (!hasTrainableUnit)
                    {
                        mainScreen.DisableButton(ButtonType.DecreaseTrainingByWathingAds);
                    }
                    else if (contextButtonOpt.HasValue)
                    {
                        var contextButton = contextButtonOpt.Value;
                        contextButton.button.transform.SetAsLastSibling();
                        Desaturation.SetDesaturated(contextButtonOpt.Value.button.gameObject,
                            trainingHolder.DecreaseByAdsNotAvailiable);
                    }
                }
            }
        }

        /// <summary>
        /// The video and time-reduction flow is handled entirely by the training holder.
        /// </summary>
        private void OnDecreaseTrainingClick()
        {
             _selectedRoom.GetTraining().StartWatchingVideoForTimeDecrease();
        }

        /// <summary>
        /// Units already in the map are skipped, because Dictionary.Add would throw on a duplicate
        /// key.
        /// </summary>
        private void OnTrainingRoomWorkerAdded(Unit unit)
        {
            MainScreen mainScreen = Game.Instance.GetMainScreen();

            if (!_trainingUnitButtons.ContainsKey(unit))
            {
                AddContextButtonForUnit(unit);
            }

            var contextButtonOpt = mainScreen.GetContextButton(ButtonType.DecreaseTrainingByWathingAds);
            // GetContextButton returns a nullable struct, so the null-conditional skips reordering
            // when the ad button is absent.
            contextButtonOpt?.button.gameObject.transform.SetAsLastSibling();
        }

        /// <summary>
        /// Instantiates the speed-up prefab and initialises it with the unit and the stat from the
        /// room's training article. It adds the button to the main screen and records it under the
        /// unit. Adding a unit already in the map throws, so callers either clear the map first or
        /// check ContainsKey.
        /// </summary>
        private void AddContextButtonForUnit(Unit unit)
        {
            TrainingRoomArticle article = _selectedRoom.Room.GetExtension<TrainingRoomArticle>(TrainingRoomArticle.Ext);

            UnitTrainSpeedUpButton prefabButton = Main.Instance.SpriteStorages.ContextButtonsCollection.GetButton<UnitTrainSpeedUpButton>();
            var button = GameObject.Instantiate(prefabButton);
            button.Init(unit, article.Stat);
            Game.Instance.GetMainScreen().AddContextButton(button);

            _trainingUnitButtons.Add(unit, button);
        }

        /// <summary>
        /// Maps each worker of the selected training room to its speed-up button. It is emptied at
        /// the start of every RefreshContextButtons.
        /// </summary>
        private Dictionary<Unit, UnitTrainSpeedUpButton> _trainingUnitButtons;
        /// <summary>
        /// Releases the handlers of the removed unit's button if one was recorded; units without a
        /// recorded button are ignored.
        /// </summary>
        private void OnTrainingRoomWorkerRemoved(Unit unit)
        {
            if (_trainingUnitButtons.TryGetValue(unit, out UnitTrainSpeedUpButton button))
            {
                button.ReleaseHandlers();
            }
        }

        private void OnGlobalHeallingClick()
        {
            Main.Instance.GuiManager.ShowDialog<GlobalHospitalDialog>().Init();
        }

        /// <summary>
        /// Returns silently once OnExit has cleared the selection.
        /// </summary>
        private void OnCancelGradeClick()
        {
            if (_selectedRoom == null)
            {
                return;
            }
            RoomGradeHelper gradeHelper = new RoomGradeHelper(_selectedRoom);
            gradeHelper.TryCancelGrade();
        }

        private void OnSpellUpgradeFactoryClick()
        {
            Main.Instance.GuiManager.ShowDialog<SpellUpgradeFactoryDialog>().Init(_selectedRoom.GetComponent<SpellUpgradeFactoryRoom>());
        }

        private void OnSpellFactoryClick()
        {
            Main.Instance.GuiManager.ShowDialog<SpellFactoryDialog>().Init(_selectedRoom.GetComponent<SpellFactoryRoom>());
        }

        /// <summary>
        /// The base buttons are refreshed first, then the room-specific context buttons are
        /// rebuilt.
        /// </summary>
        public override void RefreshMainButtons()
        {
            base.RefreshMainButtons();
            RefreshContextButtons();
        }

        /// <summary>
        /// This state always reports context buttons and main buttons, and it allows switching to
        /// the editor.
        /// </summary>
        public override bool ContainsContextButtons()
        {
            return true;
        }

        protected override bool HasMainButtons()
        {
            return true;
        }

        protected override bool SwitchToEditorAllowed()
        {
            return true;
        }

        /// <summary>
        /// The context buttons are built before the room is selected and before the visible room
        /// count is captured. Event subscription comes last, so handlers never fire before the
        /// buttons exist.
        /// </summary>
        public override void OnEnter()
        {
            base.OnEnter();
            ShowMainScreenOnly();
            RefreshContextButtons();
            Game.Instance.GetMainScreen().ShowRoomInfo(_selectedRoom);
            RoomState roomState = _selectedRoom.GetComponent<RoomState>();
            roomState.Select();
            _startVisibleRooms = Game.Instance.CameraNavigator.CurrentVisibleRoomsCount();
            Main.Instance.Audio.PlaySound(_selectedRoom.Room.SelectSound, 1.0f);
            AddTrainingRoomEvents();
        }

        /// <summary>
        /// Any previously scheduled arrow is stopped first, so repeated refreshes never stack
        /// arrows. A new arrow is scheduled only when all of these hold: this is the player's own
        /// normal location, the room is under construction, no other tutorial is scheduling, and
        /// the free force-build button exists and is active in the hierarchy.
        /// </summary>
        private void TryShowNavigationToFreeUpgrade()
        {
            TryHideNavigationToFreeUpgrade();

            if (Game.IsNotOurNormalLocation())
            {
                return;
            }

            if (!_selectedRoom.IsUnderConstruction())
            {
                return;
            }

            if (ScheduledTutorialEntity.IsSchedulingNow())
            {
                return;
            }

            var forceBuildFreeButtonOpt = Game.Instance.GetMainScreen().GetContextButton(ButtonType.ForceBuildFree);
            if (!forceBuildFreeButtonOpt.HasValue || !forceBuildFreeButtonOpt.Value.button.gameObject.activeInHierarchy)
            {
                return;
            }

            var tutorialStep = TutorialStepBuilder.Create()
                .AddActionShowArrowOnUi(forceBuildFreeButtonOpt.Value.button.name, ArrowOrientation.DOWN)
                .Build();
            _navigationToFreeUpgrade = Main.Instance.Session.Tutorial.ScheduleSubtutorial(tutorialStep);
        }

        /// <summary>
        /// Handle of the scheduled arrow subtutorial; it is null when no arrow is shown.
        /// </summary>
        private ScheduledTutorialEntity _navigationToFreeUpgrade;
        private void TryHideNavigationToFreeUpgrade()
        {
            if (_navigationToFreeUpgrade != null)
            {
                _navigationToFreeUpgrade.Stop();
                _navigationToFreeUpgrade = null;
            }
        }

        /// <summary>
        /// Only training rooms subscribe. OnExit removes the same three handlers.
        /// </summary>
        private void AddTrainingRoomEvents()
        {
            if (_selectedRoom.Room.Type == Type.TRAINING)
            {
                TrainingRoomStateHolder trainingHolder = _selectedRoom.GetTraining();
                trainingHolder.OnWorkerAdded += OnTrainingRoomWorkerAdded;
                trainingHolder.OnWorkerRemoved += OnTrainingRoomWorkerRemoved;
                trainingHolder.OnForceLockChanged += OnTrainingForceLockChanged;
            }
        }

        /// <summary>
        /// Returns 0 when the build is free. Otherwise it prices the holder's base seconds left
        /// with the BUILD_PROCESS cost table. It needs _buildHolder, which UpdateForceButton
        /// assigns before calling it.
        /// </summary>
        private int GetDiamondsToForce()
        {
            return DataHelper.IsForceBuildForFree(_selectedRoom)
                ? 0
                : MoneyUtils.GetDiamondsToForce(_buildHolder.BaseSecondsLeft(),
                    Sh.Settings.ProcessTimeCost.Types.ProcessType.BUILD_PROCESS);
        }

        /// <summary>
        /// Resetting the cached cost makes the next UpdateForceButton re-enable the force buttons
        /// after the base has disabled them.
        /// </summary>
        public override void DisableContextButtons()
        {
            base.DisableContextButtons();

            _lastForceValue = -1;
        }

        /// <summary>
        /// Called every frame through Update and once per refresh. It changes the UI only when the
        /// cost changes; for example, 12 followed by 12 does nothing, while 12 followed by 0 swaps
        /// ForceBuild for ForceBuildFree.
        /// </summary>
        private void UpdateForceButton()
        {
            if (_selectedRoom == null || !_selectedRoom.IsUnderConstruction())
            {
                return;
            }

            if (_buildHolder == null)
            {
                _buildHolder = _selectedRoom.GetBuildState();
            }

            int hardUpgradeCost = GetDiamondsToForce();
            if (_lastForceValue != hardUpgradeCost)
            {
                _lastForceValue = hardUpgradeCost;
                MainScreen mainScreen = Game.Instance.GetMainScreen();
                if (mainScreen == null)
                {
                    Logger.Error("MainStateSelectedRoom.UpdateForceButton no screen");
                    return;
                }

                // A cost of 0 shows the free button. Any other cost shows the paid button with
                // that diamond price.
                if (_lastForceValue == 0)
                {
                    mainScreen.DisableButton(ButtonType.ForceBuild);
                    mainScreen.EnableButton(ButtonType.ForceBuildFree, new List<Action> {OnForceBuildClick});
                }
                else
                {
                    mainScreen.DisableButton(ButtonType.ForceBuildFree);
                    mainScreen.EnableButton(ButtonType.ForceBuild, new List<Action> {OnForceBuildClick});
                    mainScreen.SetCost(ButtonType.ForceBuild, ResourceType.DIAMOND, _lastForceValue);
                }
            }
        }

        /// <summary>
        /// Buttons, the arrow and the room info are cleared before deselecting. The handlers are
        /// then removed, and the reference is nulled so the guarded callbacks stop acting.
        /// </summary>
        public override void OnExit()
        {
            DisableMainButtons();
            DisableContextButtons();
            TryHideNavigationToFreeUpgrade();
            Game.Instance.GetMainScreen().HideRoomInfo();
            if (_selectedRoom != null)
            {
                _selectedRoom.GetComponent<RoomState>().Deselect();
                if (_selectedRoom.Room.Type == Type.TRAINING)
                {
                    _selectedRoom.GetComponent<TrainingRoomStateHolder>().OnWorkerAdded -= OnTrainingRoomWorkerAdded;
                    _selectedRoom.GetComponent<TrainingRoomStateHolder>().OnWorkerRemoved -= OnTrainingRoomWorkerRemoved;
                    _selectedRoom.GetComponent<TrainingRoomStateHolder>().OnForceLockChanged -= OnTrainingForceLockChanged;
                }
                _selectedRoom = null;
            }
        }

        /// <summary>
        /// Pausing the application returns the location to the default state.
        /// </summary>
        public override bool SwitchToMainStateDefaultOnApplicationPause
        {
            get { return true; }
        }

        private void OnInfoClick()
        {
            GuiFactory.ShowRoomInfoDialog(_selectedRoom);
        }

        private void OnUpgradeButtonClick()
        {
            GuiFactory.ShowRoomUpgradeDialog(_selectedRoom);
        }

        private void OnForceBuildClick()
        {
            if (_selectedRoom == null)
            {
                return;
            }
            RoomGradeHelper gradeHelper = new RoomGradeHelper(_selectedRoom);
            gradeHelper.ForceBuild(true);
        }

        private void OnCraftClick()
        {
            GuiFactory.ShowCraftDialog(_selectedRoom);
        }

        private static void OnClanClick()
        {
            Main.Instance.GuiManager.ShowDialog<ClanDialog>().Init(true);
        }

        private static void OnClanWarsClick()
        {
            Main.Instance.Session.ClanManager.ClanWars.TryOpenMainUi(false);
        }

        private void OnTrophyClick()
        {
            Main.Instance.GuiManager.ShowDialog<TrophiesDialog>().Init();
        }
        
        private void OnGemstoneClick()
        {
            GemstoneRoomDialog d = Main.Instance.GuiManager.ShowDialog<GemstoneRoomDialog>();
            d.Init(_selectedRoom);
        }

        private void OnArsenalClick()
        {
            Main.Instance.GuiManager.ShowDialog<ArsenalDialog>().Init(_selectedRoom.GetComponent<Sh.Defence.ArsenalRoom>());
        }

        /// <summary>
        /// Reacts only to the selected room. A non-stacked build re-enters a fresh state for the
        /// same room, so its buttons reflect the new grade; a stacked build falls back to the
        /// default state.
        /// </summary>
        public override void OnConstructionComplete(RoomBase room, RoomEntry.Types.BuildType buildType, bool stacked)
        {
            if (room != _selectedRoom)
            {
                return;
            }
            Game.Instance.Location.StateManager.SetState(!stacked ? Create(room) : MainStateDefault.Instance);
        }

        /// <summary>
        /// If the selected room is the final room or one of the stacked rooms, the final room
        /// becomes the selection.
        /// </summary>
        public override void OnStacked(List<RoomBase> stackedRooms, RoomBase finalRoom)
        {
            if (finalRoom != _selectedRoom && !stackedRooms.Contains(_selectedRoom))
            {
                return;
            }
            Game.Instance.Location.StateManager.SetState(Create(finalRoom));
        }

        public RoomBase GetSelectedRoom()
        {
            return _selectedRoom;
        }

        /// <summary>
        /// The base update runs first, then the force-build cost is polled.
        /// </summary>
        public override void Update()
        {
            base.Update();
            UpdateForceButton();
        }

        /// <summary>
        /// Returns true without changing state itself.
        /// </summary>
        public override bool TryForceExitOnShowWindow()
        {
            return true;
        }
    }
}
