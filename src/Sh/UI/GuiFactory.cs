/*
 * Builds Unity UI objects from prefabs and opens the game's standard dialogs. Instance methods
 * turn a component type into a resource path through a path table, fetch the prefab through a
 * loader, instantiate it and return the requested component. The same loader preloads paths taken
 * from a location response and unloads unused resources. Static helpers go through the dialogs
 * manager on Main.Instance to show message, question, room upgrade, room info and craft dialogs,
 * and to put up a dialog that stays open after the client version is rejected or a resource fails
 * to load.
 */
using System;
using Sh.ServerInteraction;
using Sh.Rooms;
using Sh.UI.Windows;
using Sh.UnityUI;
using Sh.UnityUI.Craft;
using Sh.UnityUI.Defence;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Dialogs.Barracks;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.LocationObjectsElements;
using Scripts.UnityUI.Dialogs;
using Assets.Scripts.UnityUI.Dialogs;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;
using RoomType = Sh.Settings.Room.Types.Type;
using CraftElement = Sh.Settings.CraftRules.Types.CraftElement;

namespace Sh.UI
{
    /// <summary>
    /// Instance members need a GuiFactory object, because they use its path table and loader.
    /// Static members need only Main.Instance.
    /// </summary>
    public class GuiFactory
    {
        /// <summary>
        /// Fetches and caches prefab GameObjects by path. The instance methods get every prefab
        /// through it.
        /// </summary>
        private readonly GuiFactoryPrefabLoader _prefabLoader;
        /// <summary>
        /// Maps a component type to its prefab path. Also derives the preload path list from a
        /// location response.
        /// </summary>
        private readonly GuiFactoryPathToResources _pathToResources;

        public GuiFactory()
        {
            _pathToResources = new GuiFactoryPathToResources();
            _prefabLoader = new GuiFactoryPrefabLoader();
        }
        
        /// <summary>
        /// Uses T both as the lookup key and as the component to fetch. The prefab registered for T
        /// must therefore carry a T component.
        /// </summary>
        public T CreateGui<T>() where T : MonoBehaviour
        {
            return CreateGui<T>(typeof(T));
        }

        /// <summary>
        /// The lookup key and the returned component can differ: the prefab is found by type, but
        /// the component taken from it is T. This lets a caller load a prefab registered under one
        /// type and get a T back, if that prefab carries a T.
        /// </summary>
        public T CreateGui<T>(Type type) where T : MonoBehaviour
        {
            return CreateGuiInternal<T>(type);
        }

        public T CreateGuiInParent<T>(Transform parent) where T : MonoBehaviour
        {
            return CreateGuiInternal<T>(typeof(T), parent);
        }

        /// <summary>
        /// With a null parent, the copy is placed at the scene root. Otherwise worldPositionStays
        /// is false, so the prefab's local position, rotation and scale are kept relative to the
        /// parent.
        /// </summary>
        private T CreateGuiInternal<T>(Type type, Transform parent = null) where T : MonoBehaviour
        {
            GameObject prefab = GetPrefabByType(type);

            T result = MonoBehaviour.Instantiate(prefab, parent, false).GetComponent<T>();
            // GetComponent returns null when the prefab has no T. The method throws instead of
            // returning a null that would fail later in the caller.
            if (result == null)
            {
                throw new Exception(
                    $"GuiFactory.CreateGuiInternal No component {type.Name} in loaded object");
            }
            return result;
        }

        /// <summary>
        /// Uses no parent and does not check the component for null. A prefab without T hands a
        /// null component to the wrapper.
        /// </summary>
        public AnchoredUiObjectWithComponent<T> CreateAnchoredUiObject<T>() where T : MonoBehaviour
        {
            GameObject prefab = GetPrefabByType(typeof(T));

            T uiObject = MonoBehaviour.Instantiate(prefab).GetComponent<T>();

            return new AnchoredUiObjectWithComponent<T>(uiObject);
        }

        /// <summary>
        /// Throws when the path table has no entry, so the loader never receives a missing path.
        /// The exception message names the type.
        /// </summary>
        private GameObject GetPrefabByType(Type type)
        {
            string path = _pathToResources.GetPath(type, out bool success);
            if (!success)
            {
                throw new Exception(
                    $"GuiFactory.GetPrefabByType No prefab path for type {type.Name}");
            }

            return _prefabLoader.GetPrefab(path);
        }
        
        /// <summary>
        /// Skips the type-to-path table and returns the raw GameObject. The caller must find any
        /// component itself.
        /// </summary>
        public GameObject CreateGuiByPath(string path)
        {
            GameObject prefab = _prefabLoader.GetPrefab(path);
            return MonoBehaviour.Instantiate(prefab);
        }

        public void UnloadUnusedResources()
        {
            _prefabLoader.UnloadUnusedResources();
        }

        /// <summary>
        /// Loads the prefabs a location needs ahead of time, so later CreateGui calls for those
        /// types find them already loaded.
        /// </summary>
        public void PreloadGuiForLocation(LocationResponse locationResponse)
        {
            var paths = _pathToResources.GetPathsToPreloadFromLocationResponse(locationResponse);
            _prefabLoader.PreloadGuiForLocation(paths);
        }
        
        /// <summary>
        /// Assigns OnOk even when buttonDelegate is null, which replaces any handler the dialog had
        /// before. With showResetGame true, a reset option is shown as well.
        /// </summary>
        public static SimpleDialog ShowMessage(string caption, string message, string okText, Action buttonDelegate = null, bool showResetGame = false)
        {
            IDialogsManager dialogsManager = Main.Instance.GuiManager;
            SimpleDialog simpleDialog = dialogsManager.ShowDialog<SimpleDialog>();
            simpleDialog.InitOkDialog(caption, message, okText);
            simpleDialog.OnOk = buttonDelegate;
            
            if (showResetGame)
            {
                simpleDialog.ShowResetGame();
            }
            return simpleDialog;
        }
        
        public static SimpleDialog ShowQuestion(string caption, string text, string okText, string cancelText, Action okCallback, Action cancelCallback = null)
        {
            IDialogsManager dialogsManager = Main.Instance.GuiManager;
            SimpleDialog simpleDialog = dialogsManager.ShowDialog<SimpleDialog>();
            simpleDialog.InitYesNoDialog(caption, text, okText, cancelText);
            // Turns the dialog's single yes/no result into two callbacks. A result of true runs
            // okCallback and false runs cancelCallback. If the matching callback is null, nothing
            // runs and no error is raised.
            simpleDialog.OnYesNo = result =>
            {
                if (result && okCallback != null)
                {
                    okCallback();
                }
                else if (!result && cancelCallback != null)
                {
                    cancelCallback();
                }
            };
            return simpleDialog;
        }

        public static void ShowRoomUpgradeDialog(RoomBase room)
        {
            // A null room only logs an error, and no dialog is shown.
            if (room == null)
            {
                Logger.Error("Cannot find room base");
                return;
            }
            
            IDialogsManager dialogsManager = Main.Instance.GuiManager;
            BaseRoomDialog dialog;
            // Picks the upgrade dialog class from the room type. Barracks use
            // ProgressUpgradeRoomDialog. Any type not listed, for example GEMSTONE_ROOM, falls to
            // the default and gets StorageUpgradeDialog.
            switch (room.Room.Type)
            {
                case RoomType.STORAGE:
                    dialog = dialogsManager.ShowDialog<StorageUpgradeDialog>();
                    break;                
                case RoomType.LIVING_ROOM:
                    dialog = dialogsManager.ShowDialog<LivingRoomUpgradeDialog>();
                    break;
                case RoomType.PRODUCTION:
                    dialog = dialogsManager.ShowDialog<ProductionRoomUpgradeDialog>();
                    break;
                case RoomType.TRAINING:
                    dialog = dialogsManager.ShowDialog<TrainingRoomUpgradeDialog>();
                    break;
                case RoomType.BARRACKS:
                    dialog = dialogsManager.ShowDialog<ProgressUpgradeRoomDialog>();
                    break;
                case RoomType.THRONE:
                    dialog = dialogsManager.ShowDialog<ThroneRoomUpgradeDialog>();
                    break;
                case RoomType.ARSENAL:
                    dialog = dialogsManager.ShowDialog<ArsenalUpgradeDialog>();
                    break;
                case RoomType.WORKSHOP:
                    dialog = dialogsManager.ShowDialog<WorkshopRoomUpgradeDialog>();
                    break;
                case RoomType.SPELL_FACTORY:
                    dialog = dialogsManager.ShowDialog<SpellFactoryRoomUpgradeDialog>();
                    break;
                case RoomType.SPELL_UPGRADE_FACTORY:
                    dialog = dialogsManager.ShowDialog<SpellUpgradeRoomUpgradeDialog>();
                    break;
                case RoomType.HOSPITAL:
                    dialog = dialogsManager.ShowDialog<HospitalRoomUpgradeDialog>();
                    break;
                case RoomType.CLAN_HALL:
                    dialog = dialogsManager.ShowDialog<ClanHallUpgradeDialog>();
                    break;
                default:
                    dialog = dialogsManager.ShowDialog<StorageUpgradeDialog>();
                    break;
            }
            
            // Init runs after ShowDialog, so the dialog is filled with room data once it exists.
            // Every branch returns a BaseRoomDialog, so one call covers all cases.
            dialog.Init(room);
        }
        
        public static void ShowRoomInfoDialog(RoomBase room)
        {
            if (room == null)
            {
                Logger.Error("Cannot find room base");
                return;
            }

            IDialogsManager dialogsManager = Main.Instance.GuiManager;
            BaseRoomDialog dialog;
            // Same mapping as the upgrade switch, with info dialogs instead. GEMSTONE_ROOM has its
            // own case here, and any other type not listed still gets StorageInfoDialog.
            switch (room.Room.Type)
            {
                case RoomType.STORAGE:
                    dialog = dialogsManager.ShowDialog<StorageInfoDialog>();
                    break;
                case RoomType.LIVING_ROOM:
                    dialog = dialogsManager.ShowDialog<LivingRoomInfoDialog>();
                    break;
                case RoomType.PRODUCTION:
                    dialog = dialogsManager.ShowDialog<ProductionRoomInfoDialog>();
                    break;
                case RoomType.TRAINING:
                    dialog = dialogsManager.ShowDialog<TrainingRoomInfoDialog>();
                    break;
                case RoomType.BARRACKS:
                    dialog = dialogsManager.ShowDialog<BarracksInfoDialog>();
                    break;
                case RoomType.THRONE:
                    dialog = dialogsManager.ShowDialog<ThroneRoomInfoDialog>();
                    break;
                case RoomType.ARSENAL:
                    dialog = dialogsManager.ShowDialog<ArsenalInfoDialog>();
                    break;
                case RoomType.WORKSHOP:
                    dialog = dialogsManager.ShowDialog<WorkshopRoomInfoDialog>();
                    break;
                case RoomType.SPELL_FACTORY:
                    dialog = dialogsManager.ShowDialog<SpellFactoryRoomInfoDialog>();
                    break;
                case RoomType.SPELL_UPGRADE_FACTORY:
                    dialog = dialogsManager.ShowDialog<SpellUpgradeRoomInfoDialog>();
                    break;
                case RoomType.HOSPITAL:
                    dialog = dialogsManager.ShowDialog<HospitalRoomInfoDialog>();
                    break;
                case RoomType.CLAN_HALL:
                    dialog = dialogsManager.ShowDialog<ClanHallInfoDialog>();
                    break;
                case RoomType.GEMSTONE_ROOM:
                    dialog = dialogsManager.ShowDialog<GemstonesRoomInfoDialog>();
                    break;
                default:
                    dialog = dialogsManager.ShowDialog<StorageInfoDialog>();
                    break;
            }
            
            dialog.Init(room);
        }

        public static void ShowCraftDialog(RoomBase room, CraftElement craftElement = null)
        {
            // Only workshop rooms may open a craft dialog. A null room or any other room type goes
            // to the error log.
            if (room != null && room.Room.Type == RoomType.WORKSHOP)
            {
                // The choice depends on the room's state and on the argument. A workshop already
                // crafting, or a call that names a craftElement, opens CraftDialog. An idle
                // workshop called without an element opens SelectCraftGroupDialog so the player
                // can pick a group first.
                if (room.GetWorkshop().HasActiveCraftElement() || craftElement != null)
                {
                    CraftDialog dialog = Main.Instance.GuiManager.ShowDialog<CraftDialog>();
                    dialog.Init(room);

                    // Init shows the room's current state. Refresh then shows the element that was
                    // passed in, after Init has run.
                    if (craftElement != null)
                    {
                        dialog.Refresh(craftElement, false);
                    }
                }
                else
                {
                    SelectCraftGroupDialog dialog = Main.Instance.GuiManager.ShowDialog<SelectCraftGroupDialog>();
                    dialog.Init(room);
                }
            }
            else
            {
                // Prints "UNKNOWN" for a null room, so building the log text does not dereference
                // null.
                Logger.ErrorFormat("Try show craft dialog for room {0}", room != null ? room.Room.Type.ToString() : "UNKNOWN" );
            }
        }
        
        public static void ShowWrongClientVersion()
        {
            // All activity is paused and the loading progress is hidden before the dialog appears,
            // so nothing runs behind it.
            Main.Instance.PauseAllActivity();
            Main.Instance.SceneController.HideLoadingProgress();
            
            string message = Localization.Get("LID.WrongClientVersionWindow.Caption");
            string messageInfo = Localization.Get("LID.WrongClientVersionWindow.Message");
            // The button text key depends on the platform. iOS gets the iOS store text, and every
            // other platform gets the Android text.
            string storeName = Localization.Get(
                DeviceUtils.GetPlatform() == PlatformType.IOS_PLATFORM
                    ? "LID.WrongClientVersionWindow.ToStore.iOS"
                    : "LID.WrongClientVersionWindow.ToStore.Android");
            
            SimpleDialog revionDialog = ShowMessage(message, messageInfo, storeName, DeviceUtils.OpenStoreOnApplication);
            // The dialog stays open after its button opens the store, so the game cannot be
            // continued with the rejected version.
            revionDialog.DoNotCloseOnOk();
        }

        /// <summary>
        /// caption, message and buttonText are localization keys, not display text. They are passed
        /// through Localization.Get below.
        /// </summary>
        public static void ShowResourceLoadError(string caption, string message, string buttonText, Action callback)
        {
            SceneController sceneController = Main.Instance.SceneController;
            // Pending loading tasks are aborted before the loading scene is shown. The loading
            // progress is then hidden, so only the error dialog remains for the player.
            sceneController.AbortLoadingTasks();
            sceneController.ShowLoadingScene();
            sceneController.HideLoadingProgress();
            
            string localizedCaption = Localization.Get(caption);
            string localizedMessage = Localization.Get(message);
            string localizedButtonText = Localization.Get(buttonText);
            
            SimpleDialog quest = ShowMessage(localizedCaption, localizedMessage, localizedButtonText, callback);
            // Keeps the dialog open after the callback runs. Any retry or exit must be done by the
            // callback itself.
            quest.DoNotCloseOnOk();
        }
    }
}
