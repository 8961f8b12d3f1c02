/*
 * Keeps castle customization state per category and drives the loaders that display it. Init
 * builds one CategoryData for every enum value from the current and unlocked items, registers this
 * object as the global customize view controller, subscribes to clan and location-loaded events,
 * and loads the view of each category's applied item. Each category tracks two ids: AppliedItemId
 * is the saved choice and LoadedViewId is what is shown, so previews change only the shown view
 * and RevertUnsavedChanges reloads the saved one. Loaders are created on demand as components on
 * the castle settings object. ApplyItem and UnlockItem update local state and send commands to the
 * server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.Clans;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;
using Resources = Sh.Settings.Resources;

namespace Sh.Location
{
    public class CustomizeCastleManager : ICustomizeViewController
    {
        private readonly LocationView _castleView;
        private IDictionary<CustomizeCastleType, CategoryData> _data;
        /// <summary>
        /// Emblem last drawn on the clan flag; UpdateClanFlag compares against it to skip reloads
        /// when nothing changed.
        /// </summary>
        private ClanInfo.Types.ClanEmblem _currentClanEmblem;

        public CustomizeCastleManager(LocationView castleView)
        {
            _castleView = castleView;
        }

        /// <summary>
        /// The events start with empty delegates, so they can be raised without a null check.
        /// </summary>
        public event Action<int> BridgeLoaded = delegate {};
        public event Action<int> BackgroundLoaded = delegate {};
        public event Action<int> WallsLoaded = delegate {};
        public event Action<CustomizeCastleType,int> ItemApplied = delegate {};

        public void Init(CustomizeCastleState customize)
        {
            // A null state or null lists become empty lists, and every category then falls back to
            // item 1.
            var current = customize?.CurrentItems?.ItemsList ?? (IList<CustomizeCastleItem>) new List<CustomizeCastleItem>();
            var unlocked = customize?.UnlockedItemsList ?? (IList<CustomizeCastleItem>) new List<CustomizeCastleItem>();
            Init(current, unlocked);
        }
        
        public void Init(IList<CustomizeCastleItem> currentItems, IList<CustomizeCastleItem> unlockedItems )
        {
            CustomizeViewController.Set(this);
            Main.Instance.Session.ClanManager.EventDispatcher.PlayerEntersOrLeavesClan += OnPlayerLeavesOrEntersClan;
            Main.Instance.Session.ClanManager.EventDispatcher.ClanDataChanged += OnPlayerClanChanged;
            AfterLocationLoadedCommands.Instance.AfterAnyLocationLoaded += OnLocationLoaded;
            InitItemData(currentItems, unlockedItems);
            foreach (var pair in _data)
            {
                var data = pair.Value;
                // force is false, but LoadedViewId starts at 0 in a new CategoryData, so any
                // nonzero id is loaded, and that first call creates the category's loader.
                LoadItemView(pair.Key, data.AppliedItemId, false);
            }
        }
        /// <summary>
        /// Removes the three subscriptions added by Init; the global controller and the created
        /// loaders are left as they are.
        /// </summary>
        public void Dispose()
        {
            Main.Instance.Session.ClanManager.EventDispatcher.PlayerEntersOrLeavesClan -= OnPlayerLeavesOrEntersClan;
            Main.Instance.Session.ClanManager.EventDispatcher.ClanDataChanged -= OnPlayerClanChanged;
            AfterLocationLoadedCommands.Instance.AfterAnyLocationLoaded -= OnLocationLoaded;
        }

        private void InitItemData(IList<CustomizeCastleItem> currentItems, IList<CustomizeCastleItem> unlockedItems)
        {
            _data = new Dictionary<CustomizeCastleType, CategoryData>();
            // Every enum value gets an entry even when it has no items, so the category lookups in
            // the other methods find it.
            foreach (var type in Enum.GetValues(typeof(CustomizeCastleType)))
            {
                var category = (CustomizeCastleType) type;
                var categoryData = new CategoryData();
                _data[category] = categoryData;
                var unlockedCategory = unlockedItems.Where(i => i.CategoryType == category).ToList();
                foreach (var unlockedItem in unlockedCategory)
                {
                    categoryData.SetItemUnlocked(unlockedItem.ItemId);
                }
                var currentItem = currentItems.FirstOrDefault(i => i.CategoryType == category);
                // With no current item for the category, item 1 is applied; for example, an empty
                // current list gives every category item 1.
                categoryData.AppliedItemId = currentItem?.ItemId ?? 1; 
            }
        }

        private void OnLocationLoaded()
        {
            IClanData clanData = null;
            // In our own location the flag follows the player's clan; elsewhere it uses the clan
            // data captured when the location loaded, or null if there is none.
            if (Game.IsOurNormalLocation() && Main.Instance.Session.ClanManager.IsPlayerInClan())
            {
                clanData = Main.Instance.Session.ClanManager.GetPlayerClan();
            }
            else if (Game.Instance.Location.Owner.ClanDataFromLocationLoad != null)
            {
                clanData = Game.Instance.Location.Owner.ClanDataFromLocationLoad;
            }
            UpdateClanFlag(clanData);
        }

        private void OnPlayerClanChanged(IClanDataFull clanData)
        {
            // Clan data changes affect the flag only in our own location.
            if (Game.IsNotOurNormalLocation())
            {
                return;
            }
            UpdateClanFlag(clanData);
        }

        private void OnPlayerLeavesOrEntersClan()
        {
            // Action is needed only when a clan flag is shown and the player has left the clan:
            // the flag is reset to item 1 as both the saved item and the view. Joining a clan
            // changes nothing here.
            if (Game.IsNotOurNormalLocation() || !IsClanFlagSelected())
            {
                return;
            }
            bool playerEntersClan = Main.Instance.Session.ClanManager.IsPlayerInClan();
            if (!playerEntersClan)
            {
                ApplyItem(CustomizeCastleType.CUSTOMIZE_FLAG, 1);
                LoadItemView(CustomizeCastleType.CUSTOMIZE_FLAG, 1, true);
            }
        }

        private bool IsClanFlagSelected()
        {
            // Checks the flag being shown (LoadedViewId), not the saved one, so a previewed clan
            // flag also counts.
            int appliedFlag = _data[CustomizeCastleType.CUSTOMIZE_FLAG].LoadedViewId;
            var prefabData = DataHelper.CastleCustomize.GetCategoryItem(CustomizeCastleType.CUSTOMIZE_FLAG, appliedFlag, true);
            return prefabData.FlagType == CustomizeFlagType.CLAN_FLAG;
        }

        private void UpdateClanFlag(IClanData clanData)
        {
            if (!IsClanFlagSelected())
            {
                return;
            }
            ClanInfo.Types.ClanEmblem clanEmblem = clanData?.Emblem;
            // If both emblems are null or they are equal, the flag is up to date; otherwise the
            // flag view is force-reloaded with the same id so the new emblem is drawn.
            if (clanEmblem == null && _currentClanEmblem == null || Equals(clanEmblem, _currentClanEmblem))
            {
                // Flag not changed
                return;
            }
            _currentClanEmblem = clanEmblem;
            LoadItemView(CustomizeCastleType.CUSTOMIZE_FLAG, _data[CustomizeCastleType.CUSTOMIZE_FLAG].LoadedViewId, true);
        }

        public bool IsItemLocked(CustomizeCastleType category, int itemId)
        {
            CategoryData data = _data[category];
            bool itemUnlocked = data.IsItemUnlocked(itemId);
            bool isFreeItem = DataHelper.CastleCustomize.IsItemFree(category, itemId);
            // An item is locked only when it is neither unlocked for this player nor free in the
            // customize data.
            return !itemUnlocked && !isFreeItem;
        }

        public bool IsItemCurrent(CustomizeCastleType category, int itemId)
        {
            CategoryData data = _data[category];
            return data.AppliedItemId == itemId;
        }
        
        public int GetCurrentItemId(CustomizeCastleType category)
        {
            CategoryData data = _data[category];
            return data.AppliedItemId;
        }

        public void RevertUnsavedChanges()
        {
            foreach (CustomizeCastleType type in _data.Keys)
            {
                CategoryData data = _data[type];
                // Only categories whose shown view differs from the saved item are reloaded.
                if (data.LoadedViewId != data.AppliedItemId)
                {
                    LoadItemView(type, data.AppliedItemId, false);
                }
            }
        }

        public void LoadItemView(CustomizeCastleType category, int itemId, bool force, Action onLoaded = null)
        {
            // Without force, a request for the id already shown only runs the callback; force
            // redraws the same id, as needed for a new clan emblem.
            if (!force && _data[category].LoadedViewId == itemId)
            {
                onLoaded?.Invoke();
                return;
            }
            // LoadedViewId is set before the load starts, so it holds the requested id even while
            // the load is still running.
            _data[category].LoadedViewId = itemId;
            ICustomizedItemLoader customizedItemLoader = _data[category].Loader;
            if (customizedItemLoader == null)
            {
                customizedItemLoader = CreateLoader(category);
                _data[category].Loader = customizedItemLoader;
            }
            // CreateLoader returns null for a category it has no case for; then nothing loads,
            // onLoaded is not called, and the next call tries to create the loader again.
            customizedItemLoader?.Load(itemId, onLoaded);
        }

        [CanBeNull]
        private ICustomizedItemLoader CreateLoader(CustomizeCastleType category)
        {
            LocationViewSettings settings = _castleView.GetSettings();
            // Every loader is added as a component on this same settings object, one per category.
            GameObject castlePlaceholder = settings.gameObject;
            switch (category)
            {
                case CustomizeCastleType.CUSTOMIZE_FLAG:
                    var flagLoader = castlePlaceholder.AddComponent<CustomizeFlagLoader>();
                    flagLoader.Init(settings.GetCustomizeFlagSettings(), settings);
                    return flagLoader;
                case CustomizeCastleType.CUSTOMIZE_WINDOWS:
                    var windowsLoader = castlePlaceholder.AddComponent<CustomizeWindowsLoader>();
                    windowsLoader.Init(_castleView, settings._windowMaterial);
                    return windowsLoader;
                case CustomizeCastleType.CUSTOMIZE_BRIDGE:
                    var bridgeLoader = castlePlaceholder.AddComponent<CustomizeBridgeLoader>();
                    bridgeLoader.Init(this);
                    return bridgeLoader;
                case CustomizeCastleType.CUSTOMIZE_WALLS:
                    var wallsLoader = castlePlaceholder.AddComponent<CustomizeWallsLoader>();
                    wallsLoader.Init(settings._wallsMaterial, this);
                    return wallsLoader;
                case CustomizeCastleType.CUSTOMIZE_ROOFTOP:
                    var roofLoader = castlePlaceholder.AddComponent<CustomizeRoofLoader>();
                    roofLoader.Init(settings._roofMaterial);
                    return roofLoader;
                case CustomizeCastleType.CUSTOMIZE_BACKGROUND:
                    var bgLoader = castlePlaceholder.AddComponent<CustomizeBackgroundLoader>();
                    bgLoader.Init(_castleView, this);
                    return bgLoader;
                case CustomizeCastleType.CUSTOMIZE_WEATHER:
                    var weatherLoader = castlePlaceholder.AddComponent<CustomizeWeatherLoader>();
                    weatherLoader.Init(_castleView.GetAmbientController(), _castleView.GetLocationAudio(), true);
                    return weatherLoader;
                default:
                    Logger.Error("No loader for customize type: " + category);
                    return null;
            }
        }

        public void ApplyItem(CustomizeCastleType category, int itemId)
        {
            // Items can be changed only in the player's own castle; anywhere else the call logs
            // and returns.
            if (!Game.IsOurNormalLocation())
            {
                Logger.Error("Customize item management should be made from our location only");
                return;
            }

            CategoryData data = _data[category];
            if (IsItemLocked(category, itemId))
            {
                Logger.Error($"Item for category {category} and id {itemId} is locked!");
                return;
            }
            // Local state is updated before the server command is sent and ItemApplied is raised;
            // the shown view is not reloaded here.
            data.AppliedItemId = itemId;
            CustomizeCastleCommands.SendApplyItem(category, itemId);
            ItemApplied(category, itemId);
        }

        public void UnlockItem(CustomizeCastleType category, int itemId, Action onSuccess)
        {
            if (!Game.IsOurNormalLocation())
            {
                Logger.Error("Customize item management should be made from our location only");
                return;
            }
            CategoryData data = _data[category];
            bool isLocked = IsItemLocked(category, itemId);
            if (!isLocked)
            {
                Logger.Error($"Item for category {category} and id {itemId} is already unlocked");
                return;
            }
            Resources itemPrice = DataHelper.CastleCustomize.GetItemPrice(category, itemId);
            if (itemPrice == null)
            {
                Logger.Error($"Item {itemId} in category {category} has no price to unlock");
                return;
            }

            var dialog = Main.Instance.GuiManager.ShowDialog<BuyForResourceDialog>();
            // The dialog shows only the first entry of the price, but the confirm action deducts
            // the whole price collection.
            var resource = itemPrice.ValuesList[0];
            string title = Localization.Get("LID.CustomizeCastle.Purchase.Title");
            string desc = Localization.Get("LID.CustomizeCastle.Purchase.Desc");
            dialog.InitBuyForResource(title, desc, resource.Type, resource.Value,
                () =>
                {
                    // On confirm, the price is subtracted by adding its inverse to local
                    // resources, and the item is marked unlocked and applied before the unlock is
                    // sent to the server.
                    Game.Instance.Location.OurResources.DeltaResources(ResourcesCollection.CreateFromData(itemPrice).Invert());
                    data.SetItemUnlocked(itemId);
                    data.AppliedItemId = itemId;
                    CustomizeCastleCommands.SendUnlockItem(category, itemId);
                    onSuccess?.Invoke();
                }, delegate { }, () => true);
        }

        public void SetItemUnlocked(CustomizeCastleType category, int itemId)
        {
            CategoryData data = _data[category];
            data.SetItemUnlocked(itemId);
        }

        public bool IsLoadingComplete()
        {
            // True only when every category has a loader that reports Loaded; a category whose
            // loader was never created keeps this false.
            return _data.All(ci => ci.Value.Loader != null && ci.Value.Loader.Loaded);
        }

        private class CategoryData
        {
            private readonly IList<int> _unlockedItems = new List<int>();

            public int AppliedItemId { get; set; }
            public int LoadedViewId { get; set; }
            public ICustomizedItemLoader Loader { get; set; }

            public void SetItemUnlocked(int itemId)
            {
                _unlockedItems.Add(itemId);
            }

            public bool IsItemUnlocked(int itemId)
            {
                return _unlockedItems.Contains(itemId);
            }
        }

        public void DispatchBridgeLoaded(int itemId)
        {
            BridgeLoaded(itemId);
        }

        public void DispatchBackgroundLoaded(int itemId)
        {
            BackgroundLoaded(itemId);
        }

        public void DispatchWallsLoaded(int itemId)
        {
            WallsLoaded(itemId);
        }

        /// <summary>
        /// Returns the shown background id, which may be a preview rather than the saved item.
        /// </summary>
        public int GetBackgroundId()
        {
            return _data[CustomizeCastleType.CUSTOMIZE_BACKGROUND].LoadedViewId;
        }

        public int GetBridgeId()
        {
            return _data[CustomizeCastleType.CUSTOMIZE_BRIDGE].LoadedViewId;
        }

        public Texture GetWallsTexture()
        {
            // Needs the walls loader to exist; LoadItemView creates it on the first load of the
            // walls category.
            var wallsLoader = (CustomizeWallsLoader) _data[CustomizeCastleType.CUSTOMIZE_WALLS].Loader;
            return wallsLoader.GetLoadedTexture();
        }

        public CustomizeCastleDialog ShowUi()
        {
            var customizeDialog = Main.Instance.GuiManager.ShowDialog<CustomizeCastleDialog>();
            customizeDialog.Init();
            StatisticsCommands.SendCommonStatistics(ClientStatisticsType.CUSTOMIZE_OPENED);
            return customizeDialog;
        }

        public bool IsCustomizeAvailable()
        {
            // Uses the same two conditions as CheckCustomizeAvailability but shows no message.
            return !GameSettings.DisableCastleCustomizations
                   && Game.Instance.Location.Rooms.GetThroneRoomGrade() >= DataHelper.CastleCustomize.MinThroneRoomGrade;
        }

        public bool CheckCustomizeAvailability()
        {
            // The first condition that fails shows its message and returns false.
            if (GameSettings.DisableCastleCustomizations)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.CustomizeCastle.Disabled"));
                return false;
            }
            if (Game.Instance.Location.Rooms.GetThroneRoomGrade() < DataHelper.CastleCustomize.MinThroneRoomGrade)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Rooms.ThroneRoomLevelNeed", DataHelper.CastleCustomize.MinThroneRoomGrade));
                return false;
            }
            return true;
        }
    }
}
