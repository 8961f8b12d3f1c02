/*
 * Shows one unit's portrait, name, health, class values, parameters, power and equipment slots,
 * and lets the player page through a list of units. Each public Init overload wraps every unit in
 * an IUnitInfoContentInitializer, either a regular Unit or a crusade mercenary, and passes it to
 * the private Init. That Init stores the unit, the list and the context, then calls InitView,
 * which calls back into InitWithUnit or InitWithMercenary. Stat and equipment change events go
 * through the current initializer into RefreshStats and RefreshItems, and RefreshStats marks the
 * dialog dirty so Update checks the scroll at the end of the frame. SwitchUnits and OnDestroy both
 * run Dispose, which unsubscribes events, releases the portrait render texture and stops progress
 * coroutines.
 */
using JetBrains.Annotations;
using Sh.Animations;
using Sh.Audio;
using Sh.Battle;
using Sh.Crusade;
using Sh.Rooms;
using Sh.Rooms.HelpingComponents;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Storage;
using Sh.UI;
using Sh.UI.DebugPanels;
using Sh.UnityUI.Dialogs.ClanWars.Squads;
using Sh.UnityUI.Dialogs.UnitInfo;
using Sh.Utils.Log;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Units;
using Sh.Units.Power;
using Sh.Units.Stats;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Logger = Sh.Utils.Log.Logger;
using Random = System.Random;
using Text = UnityEngine.UI.Text;
using BattleUnit = Sh.Battle.BattleUnit;
using UnitStatValue = Sh.Units.Stats.UnitStatValue;

namespace Sh.UnityUI
{
    /// <summary>
    /// Implements ILivingRoomStateHolderListener so the pregnancy bar can restart when
    /// OnBeginPregnancy reports the shown unit. The other listener callbacks have empty bodies.
    /// </summary>
    public class UnitInfoDialog : BaseDialog, ILivingRoomStateHolderListener
    {
        [SerializeField]
        private RectTransform _unitInfoContainer;
        [SerializeField]
        private ScrollRect _statScroll;
        [SerializeField]
        private VerticalLayoutGroup _classesContainer;
        [SerializeField]
        private VerticalLayoutGroup _parametersContainer;
        [SerializeField]
        private RectTransform _parametersTooltipTransform;
        [SerializeField]
        private Text _powerValue;
        [SerializeField]
        private RawImage _animationImage;
        [SerializeField]
        private InputField _unitName;
        [SerializeField]
        private Sh.UnityUI.ProgressBars.ValueProgressBar _healthProgress;
        /// <summary>
        /// Equipment slots on the unit side. Each slot reports its own EquipmentType, and
        /// RefreshItems puts equipment into the first empty slot whose type matches.
        /// </summary>
        [SerializeField]
        private List<InventoryItem> _inventoryItems;
        [SerializeField]
        private Image _storageOpenImage;
        [SerializeField]
        private Image _storageCloseImage;
        [SerializeField]
        private GameObject _storage;
        [SerializeField]
        private RectTransform _inventoryContainer;
        [SerializeField]
        private InventoryPageControl _inventoryManagement;
        [SerializeField]
        private UnitParametersBlockBuilder _parametersBlockBuilder;
        [SerializeField]
        private PotentialSlot _potentialSlotPrefab;
        [SerializeField]
        private ClassesSlot _classesSlotPrefab;
        /// <summary>
        /// Drop target for the unit's slots. InitWithUnit and InitWithMercenary move it to
        /// different local positions.
        /// </summary>
        [SerializeField]
        private DragItemBase _unitItemsRecipient;
        [SerializeField]
        private DragItemBase _storageItemsRecipiient;
        [SerializeField]
        private Button _unitInfoButton;
        [SerializeField]
        private SelectUnitPanel _selectUnitPanel;
        [SerializeField]
        private Button _debugChangeStatsButton;
        [SerializeField]
        private RectTransform _changeStatRectTransform;
        [SerializeField]
        private InventoryPageFilter _storageItemBattleTypeFilter;
        [SerializeField]
        private RectTransform _abilitiesContainer;
        [SerializeField]
        private GameObject _mercHint;
        /// <summary>
        /// Each progress panel is driven by its own coroutine, and the matching enumerator field
        /// keeps a handle to it.
        /// </summary>
        [Header("Progress"), SerializeField]
        private Progress _trainingProgress;
        [SerializeField]
        private Progress _breedingCooldownProgress;
        [SerializeField]
        private Progress _pregnancyProgress;

        /// <summary>
        /// Starts as true. ShowInventory and HideInventory return early when the flag already
        /// matches, so the first storage click hides the inventory.
        /// </summary>
        private bool _inventoryShown = true;
        /// <summary>
        /// The initializer now on screen. SwitchUnits replaces it with the one at the chosen index
        /// in _units.
        /// </summary>
        private IUnitInfoContentInitializer _unit;
        private IList<IUnitInfoContentInitializer> _units;
        public event Action<bool> OnStorageOpenStateChanged;
        public event Action OnDialogInitComplete;
        /// <summary>
        /// Set only by InitWithUnit and cleared by Dispose, so it stays null while a mercenary is
        /// shown.
        /// </summary>
        [CanBeNull]
        public Unit Unit { get; private set; }
        private UnitAccessoriesSlots _accessories;
        private ChangeStatsUnitPanel _changeStatsPanel;
        /// <summary>
        /// These enumerators are kept so StopAllProgresses can stop the exact coroutine instances.
        /// Each coroutine sets its own field back to null when it ends.
        /// </summary>
        private IEnumerator _trainingProgressRoutined;
        private IEnumerator _breedingCooldownProgressRoutined;
        private IEnumerator _pregnancyProgressRoutined;
        /// <summary>
        /// Pending coroutine that waits for the stat content to settle at zero before it turns
        /// scrolling off. CheckScrollStateOnFrameEnd stops it whenever it runs again.
        /// </summary>
        private Coroutine _disableScrollCoroutine;
        private bool _battleFilterAvailable;
        [NotNull]
        private Sh.UnityUI.Dialogs.UnitInfo.UnitInfoDialogContext _context;
        /// <summary>
        /// Set by RefreshStats and cleared by CheckScrollStateOnFrameEnd. The check is started from
        /// Update and finishes at the end of the same frame, so one refresh usually leads to one
        /// check.
        /// </summary>
        private bool _isDirty;
        private PotentialSlot _potentialSlot;
        /// <summary>
        /// The GUI style that was current on Awake. It is popped in Awake and pushed back in
        /// OnDestroy, but only when it is not STANDARD.
        /// </summary>
        private StyleType _style;
        /// <summary>
        /// Resource bars created next to the dialog under its parent. Init destroys the previous
        /// set before it creates a new one, so switching units does not stack bars.
        /// </summary>
        private FullScreenResources _resources;

        private void Awake()
        {
            _style = Main.Instance.GuiManager.Styles.GetCurrentStyle();
            if (_style != StyleType.STANDARD)
            {
                Main.Instance.GuiManager.Styles.PopStyle(_style);
            }
        }

        private void OnEnable()
        {
            // The subscription in OnEnable is paired with the unsubscription in OnDisable, so a
            // disabled dialog gets no filter events.
            _storageItemBattleTypeFilter.FilterChanged += HandleBattleTypeFilterChanged;
        }

        private void OnDisable()
        {
            _storageItemBattleTypeFilter.FilterChanged -= HandleBattleTypeFilterChanged;
        }

        private void HandleBattleTypeFilterChanged(BattleClassType? type)
        {
            // _battleFilterAvailable is computed in InitWithUnit. Until then, and while it is
            // false, filter changes are ignored.
            if (_battleFilterAvailable)
            {
                _inventoryManagement.SetBattleTypeFilter(type);
            }
        }

        private void ToggleFilterVisibility(bool visible)
        {
            if (!_battleFilterAvailable)
            {
                return;
            }

            _storageItemBattleTypeFilter.SwitchTabsVisible(visible);
        }

        private void CenterUnitView()
        {
            // Moves the unit panel to a fixed x of -130 and keeps its y. Only InitForCrusade calls
            // this.
            _unitInfoContainer.anchoredPosition = new Vector2(-130, _unitInfoContainer.anchoredPosition.y);
            _selectUnitPanel.Center();
        }

        public void Init(Unit unit)
        {
            // A unit that is working is shown together with everyone in its current working room,
            // so the selector can page through them. A unit that is not working gets a one-element
            // list.
            List<Unit> units = unit.GetWorker().Working ? unit.GetWorker().CurrentWorkingRoom.ToList() : new List<Unit> { unit };
            Init(unit, units);
        }

        public void Init(Unit unit, IList<Unit> units)
        {
            // Default context: editable, not view-only. The shown Unit object is not destroyed
            // when the dialog closes.
            Sh.UnityUI.Dialogs.UnitInfo.UnitInfoDialogContext context = new Sh.UnityUI.Dialogs.UnitInfo.UnitInfoDialogContext(isOnlyViewMode: false, isEditableUnit: true, destroyOriginal: false, hidePotential: false, locationResources: LocationResourcesContext.Instance);
            Init(unit, units, context);
        }

        public void InitOnlyView(Unit unit, bool destroyOriginal)
        {
            List<Unit> units = unit.GetWorker().Working ? unit.GetWorker().CurrentWorkingRoom.ToList() : new List<Unit> { unit };
            // View-only and not editable. When destroyOriginal is true, Dispose destroys the shown
            // unit's GameObject.
            Sh.UnityUI.Dialogs.UnitInfo.UnitInfoDialogContext context = new Sh.UnityUI.Dialogs.UnitInfo.UnitInfoDialogContext(isOnlyViewMode: true, isEditableUnit: false, destroyOriginal: destroyOriginal, hidePotential: false, locationResources: LocationResourcesContext.Instance);
            Init(unit, units, context);
        }

        public void InitOnlyView(Unit unit, bool destroyOriginal, IList<Unit> units)
        {
            Sh.UnityUI.Dialogs.UnitInfo.UnitInfoDialogContext context = new Sh.UnityUI.Dialogs.UnitInfo.UnitInfoDialogContext(isOnlyViewMode: true, isEditableUnit: false, destroyOriginal: destroyOriginal, hidePotential: false, locationResources: LocationResourcesContext.Instance);
            Init(unit, units, context);
        }

        public void InitForCrusade(CrusadeUnitWrapper unit, IList<CrusadeUnitWrapper> units, UnitsPool unitsPool, BattleUnitsPool battleUnitsPool, ILocationResourcesContext resourcesContext)
        {
            Sh.UnityUI.Dialogs.UnitInfo.UnitInfoDialogContext context = new Sh.UnityUI.Dialogs.UnitInfo.UnitInfoDialogContext(isOnlyViewMode: true, isEditableUnit: false, destroyOriginal: false, hidePotential: true, locationResources: resourcesContext);
            // The index is taken before mapping. Select keeps the order, so initializers[idx]
            // matches the requested unit. A unit that is not in the list gives -1, and indexing
            // the list then throws.
            int idx = units.IndexOf(unit);
            List<IUnitInfoContentInitializer> initializers = units.Select<CrusadeUnitWrapper, IUnitInfoContentInitializer>(u =>
            {
                if (u.IsMercenary)
                {
                    // Mercenaries are shown through a pooled BattleUnit. Its health is set to the
                    // wrapper's health by a delta: with wrapper 80 and view 100,
                    // ChangeHealth(-20).
                    BattleUnit unitView = battleUnitsPool.GetUnitOrCreateFor(u);
                    unitView.ChangeHealth(u.Health - unitView.Health);
                    return new MercenaryInfoContentInitializer(this, u, unitView, _abilitiesContainer);
                }

                Unit crusadeUnit = unitsPool.GetUnitOrCreateFor(u);
                UnitStats unitStats = crusadeUnit.GetStats();
                int health = unitStats.GetCurrent(UnitStat.HEALTH).ExactInt();
                // Same alignment for a pooled Unit, with clamp set. Example: current 120,
                // wrapper 90, so DeltaCurrent(-30).
                unitStats.DeltaCurrent(UnitStat.HEALTH, u.Health - health, clamp: true);
                return (IUnitInfoContentInitializer)new UnitInfoContentInitializer(this, crusadeUnit);
            }).ToList();
            Init(initializers[idx], initializers, context);
            // Runs after Init so the crusade layout offset applies to the panel that was just
            // built.
            CenterUnitView();
        }

        public void Init(Unit unit, IList<Unit> units, Sh.UnityUI.Dialogs.UnitInfo.UnitInfoDialogContext context)
        {
            int unitIndex = units.IndexOf(unit);
            // Every unit becomes a UnitInfoContentInitializer. No view is built until InitView
            // runs on the selected one.
            List<IUnitInfoContentInitializer> initializers = units.Select<Unit, IUnitInfoContentInitializer>(u => new UnitInfoContentInitializer(this, u)).ToList();
            Init(initializers[unitIndex], initializers, context);
        }

        private void Init(IUnitInfoContentInitializer unit, IList<IUnitInfoContentInitializer> units, Sh.UnityUI.Dialogs.UnitInfo.UnitInfoDialogContext context)
        {
            // _context must be assigned before InitView, because InitWithUnit and the helpers it
            // calls read _context.
            _unit = unit;
            _units = units;
            _context = context;

            _selectUnitPanel.Init(this, _units.Count, units.IndexOf(unit));
            // The unit selector is shown only when there are at least two units to page through.
            _selectUnitPanel.gameObject.SetActive(_units.Count > 1);
            _unit.InitView();

            if (_resources != null)
            {
                Destroy(_resources.gameObject);
            }
            _resources = Main.Instance.AddResourceProgressBarsTo(transform.parent, Game.Instance.Location.OurResources, ShouldHaveHorizontalScreenSafeFields());
            _resources.MoveDiamondsToFirstGrid();
            _resources.SetGridAnchoredPositionX(-20);
            _resources.DisableHints();
        }

        private void SetName(string unitName)
        {
            _unitName.text = unitName;
        }

        /// <summary>
        /// Sets Unit first, because IsShowOpenStorage, RefreshItems and the progress coroutines all
        /// read it. Subscribes to equipment and stat changes, which Dispose removes again, then
        /// builds stats, portrait and slots.
        /// </summary>
        private void InitWithUnit(Unit unit)
        {
            Unit = unit;
            // The dialog is reused by SwitchUnits, so elements that only a mercenary uses are
            // hidden again here.
            _mercHint.SetActive(false);
            _abilitiesContainer.gameObject.SetActive(false);

            _accessories = unit.GetAccessories();
            unit.GetEquipmentContainer().OnItemsChanged.Add(OnItemsChanged);
            unit.GetStats().OnChanged.Add(OnStatsChanged);
            SetName(unit.UnitName);
            RefreshStats(Unit.GetStats(), PowerHelper.FromUnit(Unit, false), _parametersBlockBuilder.Build(Unit));
            CreateAnimation();
            RefreshItems();

            int minThroneRoomGradeForBattleTypeFilter = DataHelper.GlobalSettings.BattleTypeFilterMinThroneRoomGrade;
            // The battle-type filter needs a normal (not view-only) context and a high enough
            // throne room grade. For example, with a required grade of 3 and an actual grade of 2
            // the tabs are hidden and filter changes are ignored.
            _battleFilterAvailable = !_context.IsOnlyViewMode && Game.Instance.Location.Rooms.GetThroneRoomGrade() >= minThroneRoomGradeForBattleTypeFilter;
            if (!_context.IsOnlyViewMode)
            {
                _inventoryManagement.SetUnit(unit);
            }

            _storageItemBattleTypeFilter.SwitchTabsVisible(_battleFilterAvailable);
            _unitItemsRecipient.gameObject.transform.localPosition = new Vector2(-102, 19);
            _unitItemsRecipient.SetDropAction(InventoryItemDropper.TryDropSlotRecipiient);
            _storageItemsRecipiient.SetDropAction(InventoryItemDropper.TryDropStorageRecipiient);

            foreach (InventoryItem item in _inventoryItems)
            {
                item.gameObject.SetActive(true);
                // Subscribed on every init. Dispose unsubscribes each slot, so switching units
                // does not stack handlers.
                item.OnEmptySlotClicked += OnEmptySlotClicked;
            }

            // In view-only mode IsShowOpenStorage returns false before it reads Unit, and the
            // storage panel is hidden.
            if (!IsShowOpenStorage())
            {
                _storage.gameObject.SetActive(false);
            }

            _unitInfoButton.gameObject.SetActive(_context.IsEditableUnit);

            // Where is lazy, so this loop calls TryShowAssistant on the slots in order and stops
            // at the first one for which it returns true.
            foreach (InventoryItem item in _inventoryItems.Where(_accessories.TryShowAssistant))
            {
                break;
            }

            if (unit.QueueState != null)
            {
                // Wait time is the queue end minus server time. For example, start 1000, duration
                // 60 and server time 1030 give 30 seconds before HideAfterIfDequeued checks
                // Unit.InQueue.
                StartCoroutine(HideAfterIfDequeued(unit.QueueState.StartTime + unit.QueueState.Duration - GameTime.ServerTime));
            }

            OnDialogInitComplete?.Invoke();

            // In a visited location the timers are only hidden. Otherwise each timer is started
            // and shows or hides its own panel.
            if (Game.IsVisitLocation())
            {
                HideAllProgresses();
            }
            else
            {
                TryStartAllProgresses();
            }
        }

        /// <summary>
        /// Hides every equipment slot and all timers, takes the name from the localization key of
        /// the unit, and builds stats through the current initializer's OnStatsChanged. Unit is not
        /// set here.
        /// </summary>
        private void InitWithMercenary(CrusadeUnitWrapper unit)
        {
            foreach (InventoryItem item in _inventoryItems)
            {
                item.gameObject.SetActive(false);
            }

            _unitItemsRecipient.gameObject.transform.localPosition = Vector2.zero;

            HideAllProgresses();
            CreateAnimation();
            SetName(Localization.Get(unit.Unit.Name));
            // _unit is the mercenary initializer at this point, so this calls RefreshStats with
            // the wrapper's stats, power and parameters.
            _unit.OnStatsChanged();
            _unitInfoButton.gameObject.SetActive(false);
            _abilitiesContainer.gameObject.SetActive(true);
            if (!IsShowOpenStorage())
            {
                _storage.gameObject.SetActive(false);
            }

            _mercHint.SetActive(true);
        }

        /// <summary>
        /// Stops any running timers first, so calling this again does not run two coroutines per
        /// bar. Then it registers for living-room events when the unit works in a living room.
        /// </summary>
        private void TryStartAllProgresses()
        {
            StopAllProgresses();
            _trainingProgressRoutined = UpdateTrainingProgress();
            StartCoroutine(_trainingProgressRoutined);
            _breedingCooldownProgressRoutined = UpdateBreedingCooldownProgress();
            StartCoroutine(_breedingCooldownProgressRoutined);
            _pregnancyProgressRoutined = UpdatePregnancyProgress();
            StartCoroutine(_pregnancyProgressRoutined);
            // The listener is added only for living-room workers. StopAllProgresses removes it
            // under the same check.
            if (Unit != null && Unit.GetWorker().CurrentWorkingRoomTypeIs(Sh.Settings.Room.Types.Type.LIVING_ROOM))
            {
                LivingRoomStateHolder livingRoom = Unit.GetWorker().GetCurrentWorkingRoomBase().GetLivingRoom();
                livingRoom.AddListener(this);
            }
        }

        private void HideAllProgresses()
        {
            _trainingProgress.SetVisibility(false);
            _breedingCooldownProgress.SetVisibility(false);
            _pregnancyProgress.SetVisibility(false);
        }

        private void StopAllProgresses()
        {
            // Stops the coroutines through their stored enumerators and clears the handles so they
            // cannot be stopped twice.
            if (_trainingProgressRoutined != null)
            {
                StopCoroutine(_trainingProgressRoutined);
                _trainingProgressRoutined = null;
            }
            if (_breedingCooldownProgressRoutined != null)
            {
                StopCoroutine(_breedingCooldownProgressRoutined);
                _breedingCooldownProgressRoutined = null;
            }
            if (_pregnancyProgressRoutined != null)
            {
                StopCoroutine(_pregnancyProgressRoutined);
                _pregnancyProgressRoutined = null;
            }
            if (Game.IsVisitLocation())
            {
                // Если вдруг выйдем из локации во время открытия окна, то словим эксепшн, поэтому проверим, что мы дома.
                return;
            }
            if (Unit != null && Unit.GetWorker().CurrentWorkingRoomTypeIs(Sh.Settings.Room.Types.Type.LIVING_ROOM))
            {
                LivingRoomStateHolder livingRoom = Unit.GetWorker().GetCurrentWorkingRoomBase().GetLivingRoom();
                livingRoom.RemoveListener(this);
            }
        }

        protected void Update()
        {
            if (_isDirty)
            {
                CheckScrollState();
            }
        }

        /// <summary>
        /// Dispose runs before Init so the previous unit's event handlers, portrait clone and
        /// render texture are released. The list and context stay the same.
        /// </summary>
        public void SwitchUnits(int unitIndex)
        {
            Dispose();
            Init(_units[unitIndex], _units, _context);
        }

        protected override void Show()
        {
            base.Show();

            Main.Instance.Audio.PlaySound(SoundIds.UI_Click_HumanInfo);
        }

        /// <summary>
        /// Waits the given number of seconds, then closes the dialog if Unit.InQueue is set at that
        /// moment.
        /// </summary>
        private IEnumerator HideAfterIfDequeued(int seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (Unit.InQueue)
            {
                Hide(false);
            }
        }

        /// <summary>
        /// All four conditions must hold. The view-only check comes first, so in view-only contexts
        /// Unit is never read here.
        /// </summary>
        private bool IsShowOpenStorage()
        {
            return !_context.IsOnlyViewMode && !Game.IsNotOurNormalLocation() && !Unit.InQueue && !Unit.IsChild();
        }

        /// <summary>
        /// Rebuilds health, class slots and parameters from the given values, then marks the layout
        /// dirty so the scroll state is checked once layout has updated.
        /// </summary>
        private void RefreshStats(UnitStats stats, int power, IList<GameObject> parameters)
        {
            SetHealth(stats);
            InitializeClasses(stats);
            InitializeParameters(parameters);

            _powerValue.text = power.ToString();
            _isDirty = true;
        }

        private void CheckScrollState()
        {
            StartCoroutine(CheckScrollStateOnFrameEnd());
        }

        private IEnumerator CheckScrollStateOnFrameEnd()
        {
            // Нельзя проверять состояние не в конце кадра, т.к. размеры контента не обнавлены.
            yield return new WaitForEndOfFrame();

            if (_disableScrollCoroutine != null)
            {
                StopCoroutine(_disableScrollCoroutine);
            }
            _disableScrollCoroutine = null;

            bool prevScrollState = _statScroll.enabled;
            Rect rect = _statScroll.viewport.rect;
            // Scrolling is needed only when the content is taller than the viewport. For example,
            // a viewport of 400 and content of 520 enables the scroll.
            bool newScrollState = rect.height < _statScroll.content.rect.height;
            // When scrolling was on and is no longer needed, it is not turned off at once.
            // DisableWhenCentered waits for the content to return to y = 0, so it is not left
            // stuck at an offset.
            if (prevScrollState && !newScrollState)
            {
                _disableScrollCoroutine = StartCoroutine(DisableWhenCentered());
            }
            else
            {
                _statScroll.enabled = newScrollState;
            }

            _isDirty = false;
        }

        private IEnumerator DisableWhenCentered()
        {
            // Polls once per frame until the content's y is within 0.1 of zero, then snaps it to
            // exactly 0 and turns the ScrollRect off.
            while (Math.Abs(_statScroll.content.anchoredPosition.y) > 0.1f)
            {
                yield return null;
            }

            _statScroll.content.anchoredPosition = new Vector2(_statScroll.content.anchoredPosition.x, 0);
            _statScroll.enabled = false;
        }

        private void RefreshItems()
        {
            // Accessory slots are only accepted when the dialog is not view-only.
            if (!_context.IsOnlyViewMode)
            {
                _accessories.TryAcceptSlots();
            }

            foreach (InventoryItem item in _inventoryItems)
            {
                item.RemoveItem();
            }

            // Clears every slot, then places each piece of equipment in the first still-empty slot
            // of its type. Checking StoredItem == null lets several slots of one type fill in
            // order. Equipment with no free matching slot is not shown.
            foreach (UnitEquipment unitEquipment in Unit.GetEquipmentContainer())
            {
                foreach (InventoryItem item in _inventoryItems)
                {
                    if (item.GetEquipmentType() == unitEquipment.GetEquipmentType() && item.StoredItem == null)
                    {
                        item.Unit = Unit;
                        item.SetSlot(unitEquipment, _context.IsEditableUnit);
                        item.SetDraggable(_context.IsEditableUnit);
                        break;
                    }
                }
            }

            foreach (InventoryItem inventoryItem in _inventoryItems)
            {
                EquipmentType type = inventoryItem.GetEquipmentType();
                // Only accessory slots get a state: whether the slot is open, whether slot index 0
                // is accepted, and the stat value it requires.
                if (UnitAccessoriesSlots.IsAccessory(type))
                {
                    bool slotOpen = _accessories.IsOpen(type);
                    inventoryItem.SetAccessoryState(slotOpen, _accessories.SlotAccepted(type, 0), _accessories.GetRequiredStatValue(type));
                }

                inventoryItem.SetDropAction(InventoryItemDropper.TryDropSlotRecipiient);
            }

            // Passes the slot list to UIItemInfoController after every slot has been filled and
            // configured.
            UIItemInfoController.SetItemsList(_inventoryItems);
        }

        private void SetHealth(UnitStats stats)
        {
            // Current health goes against base health with modifiers. For example, 75 current of
            // 120 gives SetProgress(120, 75).
            int current = stats.GetCurrent(UnitStat.HEALTH).ExactInt();
            int max = stats.GetBaseWithModifiers(UnitStat.HEALTH).ExactInt();

            _healthProgress.SetProgress(max, current);
        }

        /// <summary>
        /// The initializer places its model on the portrait camera's layer. The camera renders into
        /// a new temporary 512x512 RenderTexture, which the RawImage shows. Dispose releases that
        /// texture, which is why SwitchUnits disposes before building a new one.
        /// </summary>
        private void CreateAnimation()
        {
            Camera portraitCamera = Main.Instance.SceneController.PortraitsCamera;
            portraitCamera.clearFlags = CameraClearFlags.SolidColor;
            _unit.CreateAnimation();

            var newTexture = RenderTexture.GetTemporary(512, 512);
            RenderTexture.active = newTexture;
            portraitCamera.targetTexture = RenderTexture.active;
            portraitCamera.enabled = true;
            portraitCamera.orthographicSize = 1.35f;
            _animationImage.texture = portraitCamera.targetTexture;
        }

        private void InitializeParameters(IList<GameObject> parameters)
        {
            // Old parameter rows are destroyed. The new rows are reparented with
            // worldPositionStays false so the layout group positions them.
            UIUtils.DestroyChildren(_parametersContainer.transform);
            foreach (GameObject parameter in parameters)
            {
                parameter.transform.SetParent(_parametersContainer.transform, false);
            }
        }

        private void InitializeClasses(UnitStats stats)
        {
            UIUtils.DestroyChildren(_classesContainer.transform);

            // Without the potential slot, the top padding is made equal to the bottom padding.
            // Otherwise the potential slot is created first, so it is the topmost child.
            if (_context.HidePotential)
            {
                _classesContainer.padding.top = _classesContainer.padding.bottom;
            }
            else
            {
                _potentialSlot = Instantiate(_potentialSlotPrefab);
                _potentialSlot.transform.SetParent(_classesContainer.transform, false);
                _potentialSlot.Init(this, _context.IsEditableUnit);
            }

            // Class stats come sorted from DataHelper. Each slot gets the stat's base value, not
            // the current one.
            IEnumerable<UnitStatValue> values = DataHelper.GetSortedClassesValues(stats, _context.LocationResources).ToList();
            foreach (UnitStatValue item in values)
            {
                ClassesSlot slot = Instantiate(_classesSlotPrefab, _classesContainer.transform, false);
                int baseValue = stats.GetBase(item.GetStat()).ExactInt();
                slot.Init(this, item.GetStat(), baseValue, 0);
            }
        }

        public void OnShowUnitInfoTooltip()
        {
            // No tooltip outside our normal location, or when the tooltip would have no elements
            // for this unit.
            if (Game.IsNotOurNormalLocation() || !UnitInfoTooltip.HasAnyElements(Unit))
            {
                return;
            }

            UnitInfoTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<UnitInfoTooltip>(this, _unitInfoButton.transform.position);
            // The deportation callback closes this dialog, and the edit callback opens the name
            // field for typing.
            tooltip.Init(Unit, OnDeportation, OnEditUnitNameClick);
        }

        private void OnDeportation()
        {
            Hide(false);
        }

        public void OnEditUnitNameClick()
        {
            // The field is enabled only while editing. Putting the caret and selection at 0 and
            // then activating and selecting it gives it keyboard focus. OnUnitNameSubmitted turns
            // it off again.
            _unitName.enabled = true;
            _unitName.caretPosition = 0;
            _unitName.selectionFocusPosition = 0;
            _unitName.ActivateInputField();
            _unitName.Select();
        }

        public void OnUnitNameSubmitted()
        {
            // Submitting can arrive while the dialog is being torn down. An inactive field is
            // logged and ignored.
            if (!_unitName.isActiveAndEnabled)
            {
                Logger.Warning(@"UnitInfoDialog.OnUnitNameSubmitted unitName is null or not active. Probably dialog is under deconstruction");
                return;
            }
            // Trims, then filters bad words, then checks the length. For example, with a minimum
            // of 3, "  Al " becomes "Al" of length 2: a message is shown and the old name is put
            // back.
            string name = BadWordsFilter.ReplaceBadWords(_unitName.text.Trim());
            _unitName.text = name;
            if (name.Length < GameSettings.UnitNameMinCharactersCount)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.UnitName.CharactersLimit", GameSettings.UnitNameMinCharactersCount));
                _unitName.text = Unit.UnitName;
                return;
            }
            // The name is changed on the local unit before UnitNameCommand sends it, so the dialog
            // shows it at once.
            Unit.UnitName = name;

            UnitNameCommand.Send(Unit.Id, name);
            _unitName.enabled = false;
        }

        public bool IsStoragePageShown()
        {
            return _inventoryShown;
        }

        public void OnStorageClicked()
        {
            if (_inventoryShown)
            {
                HideInventory();
            }
            else
            {
                ShowInventory();
            }
        }

        /// <summary>
        /// Slides the storage to x = 827 over 0.5 s. The battle filter tabs and
        /// OnStorageOpenStateChanged(true) wait until the tween finishes.
        /// </summary>
        public void ShowInventory()
        {
            if (_inventoryShown)
            {
                return;
            }

            _inventoryShown = true;
            _storageCloseImage.gameObject.SetActive(true);
            _storageOpenImage.gameObject.SetActive(false);
            TweenPosition tween = TweenPosition.Begin(_inventoryContainer.gameObject, 0.5f, new Vector3(827, 0));
            tween.method = UITweener.Method.EaseOut;
            tween.onFinished = new List<EventDelegate> { new EventDelegate(() =>
            {
                ToggleFilterVisibility(true);
                OnStorageOpenStateChanged?.Invoke(true);
            }) };
        }

        /// <summary>
        /// Hides the filter tabs at once, then slides the storage to x = -13.
        /// OnStorageOpenStateChanged(false) fires when the tween ends.
        /// </summary>
        public void HideInventory()
        {
            if (!_inventoryShown)
            {
                return;
            }

            _inventoryShown = false;
            ToggleFilterVisibility(false);
            _storageCloseImage.gameObject.SetActive(false);
            _storageOpenImage.gameObject.SetActive(true);
            TweenPosition tween = TweenPosition.Begin(_inventoryContainer.gameObject, 0.5f, new Vector3(-13, 0));
            tween.method = UITweener.Method.EaseOut;
            tween.onFinished = new List<EventDelegate> { new EventDelegate(() =>
            {
                OnStorageOpenStateChanged?.Invoke(false);
            }) };
        }

        /// <summary>
        /// Replays the slide to match _inventoryShown without changing the flag or raising the
        /// event.
        /// </summary>
        public void RestoreInventoryShown()
        {
            if (_inventoryShown)
            {
                TweenPosition.Begin(_inventoryContainer.gameObject, 0.5f, new Vector3(827, 0)).method = UITweener.Method.EaseOut;
            }
            else
            {
                TweenPosition.Begin(_inventoryContainer.gameObject, 0.5f, new Vector3(-13, 0)).method = UITweener.Method.EaseOut;
            }
        }

        private void OnEmptySlotClicked(InventoryItem item)
        {
            EquipmentType type = item.GetEquipmentType();

            // Clicking an open accessory slot whose index 0 is not accepted accepts it. In
            // view-only mode the click ends here, before the storage check.
            if (UnitAccessoriesSlots.IsAccessory(type) && _accessories.IsOpen(type) && !_accessories.SlotAccepted(type, 0))
            {
                if (_context.IsOnlyViewMode)
                {
                    return;
                }

                _accessories.AcceptSlot(type, 0);
                item.SetAccessoryState(slotOpen: true, accepted: true, amount: _accessories.GetRequiredStatValue(type));
            }

            // An empty slot opens the storage on the tab for that slot's equipment type, but only
            // when storage may be shown for this unit.
            if (IsShowOpenStorage() && item.IsEmpty())
            {
                ShowInventory();
                InventoryPageControl.InventoryTab inventoryTabToOpen = GetInventoryTabToOpen(item.GetEquipmentType());
                _inventoryManagement.ShowTab(inventoryTabToOpen);
            }
        }

        private static InventoryPageControl.InventoryTab GetInventoryTabToOpen(EquipmentType equipmentType)
        {
            switch (equipmentType)
            {
                case EquipmentType.UNKNOWN_EQUIPMENT:
                    return InventoryPageControl.InventoryTab.All;
                case EquipmentType.WEAPON_EQUIPMENT:
                    return InventoryPageControl.InventoryTab.Weapon;
                case EquipmentType.ARMOR_EQUIPMENT:
                    return InventoryPageControl.InventoryTab.Armor;
                case EquipmentType.SUPPLY_EQUIPMENT_1:
                case EquipmentType.SUPPLY_EQUIPMENT_2:
                case EquipmentType.SUPPLY_EQUIPMENT_3:
                    return InventoryPageControl.InventoryTab.Accessories;
                // Types that are not listed are logged as errors and fall back to the All tab.
                default:
                    Logger.Error("GetInventoryTab wrong itemType " + equipmentType);
                    return InventoryPageControl.InventoryTab.All;
            }
        }

        private void OnItemsChanged()
        {
            _unit.OnItemsChanged();
        }

        private void OnStatsChanged()
        {
            _unit.OnStatsChanged();
        }

        /// <summary>
        /// Runs before every unit switch and on destroy. It closes the item info dialogs,
        /// unsubscribes slot and unit events, deselects the unit, and lets the initializer destroy
        /// its clone or hide its view.
        /// </summary>
        private void Dispose()
        {
            if (_resources != null)
            {
                Destroy(_resources.gameObject);
            }
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<ItemsInfoDialog>(dialog => { dialog.Hide(false); });
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<CraftPieceInfoDialog>(dialog => { dialog.Hide(false); });

            foreach (InventoryItem item in _inventoryItems)
            {
                item.OnEmptySlotClicked -= OnEmptySlotClicked;
            }

            if (Unit != null)
            {
                Unit.GetEquipmentContainer().OnItemsChanged.Remove(OnItemsChanged);
                Unit.GetStats().OnChanged.Remove(OnStatsChanged);
                Unit.VisualController.SetSelected(false);
            }
            _unit.OnDestroy();

            Camera portraitCamera = Main.Instance.SceneController.PortraitsCamera;
            // Detaches the camera from the texture before the temporary texture goes back to the
            // pool, so the camera does not render into a released texture.
            if (portraitCamera != null)
            {
                portraitCamera.targetTexture = null;
                portraitCamera.enabled = false;
                RenderTexture.active = null;
                RenderTexture texture = _animationImage.texture as RenderTexture;
                if (texture != null)
                {
                    RenderTexture.ReleaseTemporary(texture);
                    RenderTexture.active = null;
                    texture.Release();
                }
            }

            // Timers and the living-room listener are stopped here only outside view-only mode.
            if (!_context.IsOnlyViewMode)
            {
                StopAllProgresses();
            }

            // With DestroyOriginal set, the shown Unit's GameObject is destroyed together with the
            // dialog.
            if (_context.DestroyOriginal && Unit != null)
            {
                Destroy(Unit.gameObject);
            }

            Unit = null;
        }

        private void OnDestroy()
        {
            // Nothing is cleaned up while the application is quitting.
            if (Main.Instance.IsApplicationQuiting)
            {
                return;
            }
            Dispose();

            // Pushes back the style that Awake popped.
            if (_style != StyleType.STANDARD)
            {
                Main.Instance.GuiManager.Styles.PushStyle(_style);
            }
        }

        public void OnChangeStatsClicked()
        {
        }

        public void OnPowerClicked()
        {
            Main.Instance.GuiManager.ShowTooltip<UnitAspectsTooltip>(this, _powerValue.rectTransform.position).InitForPower();
        }

        /// <summary>
        /// The bar is visible only when the unit is training and can train in its room. Each second
        /// it shows Duration against the time left: with Duration 600 and 150 s left, the bar is at
        /// 450 of 600. When training ends and the room still allows it, the panel stays visible
        /// with a full bar and the ready text.
        /// </summary>
        private IEnumerator UpdateTrainingProgress()
        {
            bool isUnitTraining = Unit.IsTraining() && Unit.TrainInfo.CanTrainUnitInRoom();
            _trainingProgress.SetVisibility(isUnitTraining);

            if (isUnitTraining)
            {
                _trainingProgress.SetIcon(Main.Instance.SpriteStorages.UnitStatIcons.GetSpriteByStat(Unit.TrainInfo.TrainingRoom.Stat));
            }

            if (isUnitTraining)
            {
                while (Unit.IsTraining() && Unit.TrainInfo.GetLeftTime() > 0)
                {
                    _trainingProgress.SetProgress(Unit.TrainInfo.Duration, Unit.TrainInfo.GetLeftTime());
                    yield return new WaitForSeconds(1);
                }

                if (Unit.TrainInfo.CanTrainUnitInRoom())
                {
                    _trainingProgress.SetProgress(Unit.TrainInfo.Duration, 0);
                    _trainingProgress.SetCustomProgressText(Localization.Get("LID.Window.Training.Ready"));
                }
            }

            _trainingProgressRoutined = null;
            HideTooltip();
        }

        /// <summary>
        /// Visible while breeding is unavailable. The cooldown is read once. Time left is Duration
        /// + StartTime - ServerTime: start 1000, duration 300 and server 1100 leave 200 s. The
        /// panel hides once breeding becomes available.
        /// </summary>
        private IEnumerator UpdateBreedingCooldownProgress()
        {
            _breedingCooldownProgress.SetVisibility(!Unit.IsBreedingAvailable());
            UnitEntry.Types.PregnancyCooldown cooldown = Unit.PregnancyCooldown;
            while (!Unit.IsBreedingAvailable())
            {
                _breedingCooldownProgress.SetProgress(cooldown.Duration, cooldown.Duration + cooldown.StartTime - GameTime.ServerTime);
                yield return new WaitForSeconds(1);
            }

            _breedingCooldownProgress.SetVisibility(false);
            _breedingCooldownProgressRoutined = null;
            HideTooltip();
        }

        /// <summary>
        /// Ticks once per second while the unit is pregnant and time remains, then hides the panel.
        /// The component is read once, before the loop.
        /// </summary>
        private IEnumerator UpdatePregnancyProgress()
        {
            _pregnancyProgress.SetVisibility(Unit.IsPregnant());
            PregnancyComponent pregnancyComponent = Unit.GetPregnancy();
            while (Unit.IsPregnant() && pregnancyComponent.GetLeftTime() > 0)
            {
                _pregnancyProgress.SetProgress(pregnancyComponent.GetTotalDuration(), pregnancyComponent.GetLeftTime());
                yield return new WaitForSeconds(1);
            }

            _pregnancyProgress.SetVisibility(false);
            _pregnancyProgressRoutined = null;
            HideTooltip();
        }

        public void OnPregnancyProgressClicked()
        {
            SimpleTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(), _pregnancyProgress.GetTooltipPosition());
            tooltip.Init(Localization.Get("LID.LivingRoom.Tooltip.PregnancyProgress.Descr"), SimpleTooltip.ArrowPointing.Left);
        }

        public void OnBreedingCooldownClicked()
        {
            SimpleTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(), _breedingCooldownProgress.GetTooltipPosition());
            tooltip.Init(Localization.Get("LID.LivingRoom.Tooltip.BreedingCooldown.Descr"), SimpleTooltip.ArrowPointing.Left);
        }

        public void OnAddBreedersPair(BreedersPair breeders)
        {
        }

        public void OnBeginKissing(BreedersPair breeders)
        {
        }

        public void OnBeginPregnancy(Unit female)
        {
            // Only a pregnancy of the shown unit, matched by Id, restarts this dialog's pregnancy
            // bar. Any running pregnancy coroutine is stopped first.
            if (Unit != null && female.Id == Unit.Id)
            {
                if (_pregnancyProgressRoutined != null)
                {
                    StopCoroutine(_pregnancyProgressRoutined);
                }
                _pregnancyProgressRoutined = UpdatePregnancyProgress();
                StartCoroutine(_pregnancyProgressRoutined);
            }
        }

        public void OnRemoveBreedersPair(BreedersPair breeders)
        {
        }

        public void OnParametersClicked()
        {
            UnitParametersTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<UnitParametersTooltip>(this, _parametersTooltipTransform.position);
            _unit.InitParametersTooltip(tooltip);
        }

        /// <summary>
        /// Candidates without a best equipment are skipped. For the others, the animation plays on
        /// the first slot of the same equipment type.
        /// </summary>
        public void PlayWearBestEquipmentsAnimation(List<WearBestEquipmentController.ReplaceData> replaceCandidates)
        {
            foreach (WearBestEquipmentController.ReplaceData data in replaceCandidates)
            {
                if (data.BestEquipment == null)
                {
                    continue;
                }
                StoredEquipment bestEquipment = data.BestEquipment;
                foreach (InventoryItem inventoryItem in _inventoryItems)
                {
                    if (inventoryItem.GetEquipmentType() == bestEquipment.GetEquipmentType())
                    {
                        inventoryItem.PlayWearBestEquipmentsAnimation();
                        break;
                    }
                }
            }
        }

        public void PlayApplyEquipmentView(StoredEquipmentView view)
        {
            PlayWearBestEffectOnEquipmentOfType(view.GetEquipmentType());
        }

        public void PlayWearBestEffectOnEquipmentOfType(EquipmentType equipmentType)
        {
            foreach (InventoryItem inventoryItem in _inventoryItems)
            {
                if (inventoryItem.GetEquipmentType() == equipmentType)
                {
                    inventoryItem.PlayWearBestEquipmentsAnimation();
                    break;
                }
            }
        }

        public Sh.UnityUI.Dialogs.UnitInfo.UnitInfoDialogContext Context
        {
            get { return _context; }
        }

        /// <summary>
        /// Regular units apply the visual to the portrait clone. The mercenary initializer ignores
        /// it.
        /// </summary>
        public void PerformUnitFakeView(IEquipmentVisual equipmentView)
        {
            _unit.EquipWith(equipmentView);
        }

        public Texture GetAnimationTexture()
        {
            return _animationImage.texture;
        }

        [Serializable]
        private struct Progress
        {
            [SerializeField]
            private GameObject _panel;
            [SerializeField]
            private Sh.UnityUI.ProgressBars.ValueProgressBar _progressBar;
            [SerializeField]
            private Image _icon;

            public void SetIcon(Sprite sprite)
            {
                _icon.sprite = sprite;
            }

            public void SetProgress(int totalTime, int leftTime)
            {
                // The bar gets elapsed time, total minus left, while the text shows the time left.
                // With total 600 and left 150, the bar is at 450 and the text formats 150 seconds.
                _progressBar.SetProgress(totalTime, totalTime - leftTime);
                _progressBar.SetText(DateUtils.FormatSeconds(leftTime));
            }

            public void SetCustomProgressText(string localizedText)
            {
                _progressBar.SetText(localizedText);
            }

            public void SetVisibility(bool visibility)
            {
                _panel.SetActive(visibility);
            }

            public Vector3 GetTooltipPosition()
            {
                var rect = _progressBar.GetComponent<RectTransform>();
                // Places the tooltip to the right of the icon by 1.15 times the bar's world width.
                // With sizeDelta.x 200 and lossyScale.x 0.01 that is 2.3 units.
                return (Vector2)_icon.transform.position + new Vector2(rect.sizeDelta.x * rect.transform.lossyScale.x * 1.15f, 0);
            }
        }

        /// <summary>
        /// Shows a crusade mercenary through a pooled BattleUnit that the pool owns. On teardown it
        /// only clears the abilities and deactivates the view. Its ability controller is built
        /// once, in the constructor.
        /// </summary>
        private class MercenaryInfoContentInitializer : IUnitInfoContentInitializer
        {
            private readonly UnitInfoDialog _dialog;
            private readonly CrusadeUnitWrapper _unit;
            private readonly BattleUnit _view;
            private readonly MercenaryInfoAbilityController _abilities;
            private readonly RectTransform _abilitiesContainer;

            public MercenaryInfoContentInitializer(UnitInfoDialog dialog, CrusadeUnitWrapper unit, BattleUnit view, RectTransform abilitiesContainer)
            {
                _dialog = dialog;
                _unit = unit;
                _view = view;
                _abilitiesContainer = abilitiesContainer;
                _abilities = new MercenaryInfoAbilityController(_unit.UnitStats, _unit.Abilities);
            }

            public void InitView()
            {
                _dialog.InitWithMercenary(_unit);
                _abilities.InitView(Main.Instance.AbilityDescriptionFactories.GetMercenaryFactory(), _abilitiesContainer);
            }

            public void InitParametersTooltip(UnitParametersTooltip tooltip)
            {
                tooltip.Init(_unit.Unit, _unit.Abilities, _unit.UnitStats);
            }

            public void EquipWith(IEquipmentVisual equipmentView)
            {
            }

            public void OnDestroy()
            {
                _abilities.Clear();
                _view.gameObject.SetActive(false);
            }

            public void OnItemsChanged()
            {
            }

            /// <summary>
            /// Stats, power and parameters come from the wrapper rather than from a Unit, because a
            /// mercenary has no Unit in this dialog.
            /// </summary>
            public void OnStatsChanged()
            {
                _dialog.RefreshStats(_unit.UnitStats, _unit.Power, BuildParameters());
            }

            private IList<GameObject> BuildParameters()
            {
                return _dialog._parametersBlockBuilder.Build(_unit.Unit.DefaultItemsList, _unit.UnitStats, _unit.Abilities);
            }

            /// <summary>
            /// Reuses the pooled view: moves it to the Portraits layer and sets an absolute local
            /// position, unlike the regular initializer, which offsets its clone.
            /// </summary>
            public void CreateAnimation()
            {
                _view.gameObject.SetActive(true);
                _view.gameObject.layer = LayerMask.NameToLayer("Portraits");
                _view.SkeletonAnimation.ForceUpdateAnimation(false);
                _view.transform.localScale = new Vector3(0.7f, 0.7f);
                _view.transform.localPosition = new Vector3(-0.25f, -1.3f);
            }
        }

        /// <summary>
        /// Shows a regular Unit through a visual-only clone that this initializer owns. _clone is
        /// null until CreateAnimation runs from InitWithUnit and again after OnDestroy, and
        /// EquipWith and OnItemsChanged use it.
        /// </summary>
        private class UnitInfoContentInitializer : IUnitInfoContentInitializer
        {
            private readonly Unit _unit;
            private readonly UnitInfoDialog _dialog;
            private Unit _clone;

            public UnitInfoContentInitializer(UnitInfoDialog dialog, Unit unit)
            {
                _dialog = dialog;
                _unit = unit;
            }

            public void InitView()
            {
                // Selection is turned off again in Dispose.
                _unit.VisualController.SetSelected(true);
                _dialog.InitWithUnit(_unit);
            }

            public void InitParametersTooltip(UnitParametersTooltip tooltip)
            {
                tooltip.Init(_unit);
            }

            public void EquipWith(IEquipmentVisual equipmentView)
            {
                _clone.VisualController.RefreshSkinWithEquipmentView(equipmentView);
            }

            public void OnDestroy()
            {
                if (_clone != null)
                {
                    Destroy(_clone.gameObject);
                }
                _clone = null;
            }

            /// <summary>
            /// Equipment changes affect slots, stats and power, so all are rebuilt. The clone's
            /// skin and weapon visibility are then synced with the real unit.
            /// </summary>
            public void OnItemsChanged()
            {
                _dialog.RefreshItems();
                _dialog.RefreshStats(_unit.GetStats(), PowerHelper.FromUnit(_unit, forBattle: false), BuildParameters());
                _clone.VisualController.RefreshSkin();
                _clone.SkeletonAnimation.ForceUpdateAnimation(false);
                _clone.ShowWeapon = !_unit.GetEquipmentContainer().IsWeaponUseless();
            }

            public void OnStatsChanged()
            {
                _dialog.RefreshStats(_unit.GetStats(), PowerHelper.FromUnit(_unit, forBattle: false), BuildParameters());
            }

            private IList<GameObject> BuildParameters()
            {
                return _dialog._parametersBlockBuilder.Build(_unit);
            }

            public void CreateAnimation()
            {
                // The clone is visual only, and the real unit stays where it is.
                _clone = UnitsManager.CloneDummy(_unit, onlyVisual: true);
                _clone.gameObject.layer = LayerMask.NameToLayer("Portraits");
                _clone.VisualController.RefreshSkin();
                _clone.SkeletonAnimation.ForceUpdateAnimation(false);
                _clone.ShowWeapon = !_unit.GetEquipmentContainer().IsWeaponUseless();
                _clone.transform.localScale = new Vector3(0.7f, 0.7f);
                // This offset is added to the clone's own position rather than replacing it.
                _clone.transform.localPosition += new Vector3(-0.25f, -1.3f);
            }
        }

        /// <summary>
        /// Contract between the dialog and each kind of content. InitView calls back into the
        /// dialog, CreateAnimation builds the portrait model, and OnDestroy is called from Dispose.
        /// </summary>
        private interface IUnitInfoContentInitializer
        {
            void InitView();
            void CreateAnimation();
            void InitParametersTooltip(UnitParametersTooltip tooltip);
            void EquipWith(IEquipmentVisual equipmentView);
            void OnDestroy();
            void OnItemsChanged();
            void OnStatsChanged();
        }
    }
}
