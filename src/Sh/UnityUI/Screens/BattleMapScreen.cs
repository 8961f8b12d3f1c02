/*
 * Drives the battle-map screen in two modes: a global map and a single zone's map. On the global
 * map it places a clickable info view for each default-type travel zone, plus tourney, festival
 * and crusade views anchored to world colliders. On a zone map it projects that zone's travel
 * points into screen space. Awake subscribes to travel-map and PvP update events and registers
 * progress managers with the timed-objects collection; OnDestroy undoes both. InitGlobalMap and
 * InitZoneMap each begin with Cleanup, which destroys the views either mode created, so the two
 * modes replace each other. PvP responses are cached per point id and pushed to the matching point
 * view, and zone-unlock cloud animations are tracked until Update sees them finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.BattleMap;
using Sh.ClientCore.Scripts.UnityUI.Screens.BattleMap;
using Sh.Festivals.TravelZone;
using Sh.LocationState;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Tutorial;
using Sh.UI.BattleMap;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Dialogs.Invasions;
using Sh.UnityUI.Dialogs.PveActionProgress;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Screens.BattleMap;
using Sh.UnityUI.Tutorial;
using Sh.Utils;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens {
    /// <summary>
    /// Unity screen component whose serialized references are assigned on the prefab. Most are used
    /// without a null check; only _portalButton and _crusadeRect are checked, so those two may be
    /// left empty.
    /// </summary>
    public class BattleMapScreen : BaseScreen {
        [SerializeField]
        private TravelPointView _travelPointPrefab;

        [SerializeField]
        private RectTransform _travelPointsContainer;

        [SerializeField]
        private Button _backButton;

        [SerializeField]
        private Button _homeButton;

        [SerializeField]
        private RectTransform _pointBack;

        [SerializeField]
        private ScreenHUD _hud;

        [SerializeField]
        private GameObject _unlockAnimation;

        [SerializeField]
        private RectTransform _waypoints;

        [SerializeField]
        private RectTransform _zoneInfosContainer;

        [SerializeField]
        private Button _portalButton;

        [SerializeField]
        private ZoneView _zoneInfoPrefab;

        [SerializeField]
        private RectTransform _tourneyRect;

        [SerializeField]
        private PveActivityIcon _activityIconPrefab;

        [SerializeField]
        private RectTransform _activityIconsLayout;

        [SerializeField]
        private RectTransform _festivalZoneRect;

        [SerializeField]
        private PveProgressHud _pveProgressHud;

        [SerializeField]
        private RectTransform _pointsTitlesContainer;

        [SerializeField]
        private RectTransform _crusadeRect;

        /// <summary>
        /// Signature of the event raised with the selected zone's id and the PvP response that
        /// arrived for one of its points.
        /// </summary>
        public delegate void InfoResponseGotDelegate(int zoneId, PvpPointInfoResponse response);

        /// <summary>
        /// Raised from RefreshPvpInfo, and only when the response's point id has a view on the
        /// current zone map. Being static, it keeps its subscribers alive across screen instances,
        /// so they must unsubscribe themselves.
        /// </summary>
        public static event InfoResponseGotDelegate PvpPointInfoResponseGot;

        /// <summary>
        /// Raised at the end of every Refresh, after the zone views or the selected zone have been
        /// updated.
        /// </summary>
        public static event Action OnRefresh;

        /// <summary>
        /// Zone id to info view, one entry for each default-type zone that has a matching collider;
        /// Refresh walks this map while no zone is selected.
        /// </summary>
        private readonly Dictionary<int, ZoneView> _zoneInfos = new Dictionary<int, ZoneView>();

        /// <summary>
        /// Travel point id to view for the current zone map; entries are added with Add, so two
        /// points with the same id in one zone would throw ArgumentException.
        /// </summary>
        private readonly Dictionary<int, TravelPointView> _pointsViews = new Dictionary<int, TravelPointView>();

        /// <summary>
        /// PvP responses keyed by PvP point id. An entry is added only when the key is absent, so
        /// it changes only after ClearCache, InitGlobalMap or OnDestroy removes it.
        /// </summary>
        private readonly Dictionary<int, PvpPointInfoResponse> _cachedPvpInfos = new Dictionary<int, PvpPointInfoResponse>();

        /// <summary>
        /// Unlock animations still playing, keyed by zone id; Update removes the finished ones, and
        /// ClearUnlockAnimations removes all of them.
        /// </summary>
        private readonly Dictionary<int, UnlockZoneAnimationData> _currentUnlockAnimation = new Dictionary<int, UnlockZoneAnimationData>();

        private ZoneView _tourneyZoneInfo;

        private ZoneView _crusadeZoneView;

        private ZoneView _festivalZoneInfo;

        private BattleMapView _currentView;

        /// <summary>
        /// Null while the global map is shown; InitZoneMap sets it, and Refresh branches on it.
        /// </summary>
        private TravelZone _selectedZone;

        /// <summary>
        /// Lock taken in Awake when a camera navigator exists; released in OnDisable.
        /// </summary>
        private LockRequest _hideCameraRequest;

        private BattleMapViewController _viewController;

        /// <summary>
        /// Built in Awake: the invasion manager comes first, followed by one manager per festival
        /// zone provider.
        /// </summary>
        private List<IPveActivityProgressManager> _pveActivityProgressManagers;

        /// <summary>
        /// Subscribes Refresh and RefreshPvpInfo to the travel-map events; OnDestroy removes
        /// exactly these handlers, so each subscription added here needs its matching removal
        /// there.
        /// </summary>
        protected void Awake() {
            Main.Instance.Session.TravelMap.PvP.PvpInfoUpdated += RefreshPvpInfo;
            Main.Instance.Session.TravelMap.TravelMapUpdated += Refresh;
            _viewController = Game.Instance.Location.BattleMapViews;
            if (Game.Instance != null) {
                _pveActivityProgressManagers = CreatePveActivityProgressManagers();
                if (Game.Instance.CameraNavigator != null) {
                    _hideCameraRequest = Game.Instance.CameraNavigator.HideLocationForPerformance();
                }
            }
            _pveProgressHud.ResourcesVisivilityChanged += OnResourcesVisibilityChanged;
            // The tutorial view is looked up one frame later, inside the coroutine, not during
            // Awake.
            StartCoroutine(AddTutorialEndListener());
        }

        /// <summary>
        /// Waits one frame before fetching the tutorial view. If there is none at that point, no
        /// listener is attached and OnTutorialEnded never runs for this instance.
        /// </summary>
        private IEnumerator AddTutorialEndListener() {
            yield return null;
            TutorialViewController view = Main.Instance.GuiManager.TutorialGui.GetTutorialView();
            if (view != null) {
                view.OnClosed += OnTutorialEnded;
            }
        }

        private void OnTutorialEnded() {
            DisableAllTutorialGuiObjects();
        }

        /// <summary>
        /// Copies the progress HUD's current resource visibility onto the screen HUD each time the
        /// progress HUD raises its change event.
        /// </summary>
        private void OnResourcesVisibilityChanged() {
            _hud.SetResourcesVisibility(_pveProgressHud.GetResourcesVisibility());
        }

        /// <summary>
        /// The invasion manager gets an activity icon, while the festival managers get the progress
        /// HUD instead. Every manager receives Refresh as its refresh action and is added to the
        /// timed-objects collection, which OnDestroy reverses.
        /// </summary>
        private List<IPveActivityProgressManager> CreatePveActivityProgressManagers() {
            var list = new List<IPveActivityProgressManager>();
            IPveActivityProgressManager invasionProgressManager = new InvasionProgressManager();
            invasionProgressManager.SetRefreshAction(Refresh);
            invasionProgressManager.SetPveActivityIcon(AddPveActivityIcon(invasionProgressManager));
            Game.Instance.TimedGameObjectsCollection.AddBehaviour(invasionProgressManager);
            list.Add(invasionProgressManager);

            FestivalTravelZonesManager travelZonesManager = Main.Instance.Session.TravelMap.FestivalZones;
            foreach (FestivalContentTravelZoneProvider travelZoneProvider in travelZonesManager.GetFestivalZones()) {
                var festivalZonesProgressManager = new FestivalTravelZoneProgressManager(travelZoneProvider);
                festivalZonesProgressManager.SetRefreshAction(Refresh);
                festivalZonesProgressManager.SetPveProgressHud(_pveProgressHud);
                Game.Instance.TimedGameObjectsCollection.AddBehaviour(festivalZonesProgressManager);
                list.Add(festivalZonesProgressManager);
            }

            return list;
        }

        /// <summary>
        /// The icon is parented with worldPositionStays false so it adopts the layout's local
        /// space, and it starts hidden when the manager reports that no icon is needed.
        /// </summary>
        private PveActivityIcon AddPveActivityIcon(IPveActivityProgressManager manager) {
            PveActivityIcon icon = Instantiate(_activityIconPrefab);
            icon.Init(manager);
            icon.gameObject.SetActive(manager.NeedShowPveIcon());
            icon.transform.SetParent(_activityIconsLayout, false);
            return icon;
        }

        /// <summary>
        /// Ends any running unlock animations and releases the camera lock taken in Awake. Both are
        /// done on every disable, not just on destroy.
        /// </summary>
        protected void OnDisable() {
            ClearUnlockAnimations();
            LockRequest.UnlockReference(ref _hideCameraRequest);
        }

        /// <summary>
        /// Unsubscribes the handlers added in Awake and hides an open TravelInfoDialog. It destroys
        /// each progress manager, removing it from the timed collection only while Game.Instance
        /// still exists, and then runs Cleanup to destroy the spawned views.
        /// </summary>
        protected void OnDestroy() {
            Main.Instance.Session.TravelMap.TravelMapUpdated -= Refresh;
            Main.Instance.Session.TravelMap.PvP.PvpInfoUpdated -= RefreshPvpInfo;
            _cachedPvpInfos.Clear();
            _pveProgressHud.ResourcesVisivilityChanged -= OnResourcesVisibilityChanged;
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<TravelInfoDialog>(
                dialog => {
                    dialog.Hide(false);
                });

            if (_pveActivityProgressManagers != null) {
                foreach (IPveActivityProgressManager manager in _pveActivityProgressManagers) {
                    manager.Destroy();
                    if (Game.Instance != null) {
                        Game.Instance.TimedGameObjectsCollection.RemoveBehaviour(manager);
                    }
                }
                _pveActivityProgressManagers.Clear();
            }

            Cleanup();
            TutorialViewController view = Main.Instance.GuiManager.TutorialGui.GetTutorialView();
            if (view != null) {
                view.OnClosed -= OnTutorialEnded;
            }
        }

        public void SetResourcesVisible(bool visible) {
            _hud.SetResourcesVisible(visible);
        }

        /// <summary>
        /// The dictionary is cleared after the loop because removing entries during a foreach would
        /// throw.
        /// </summary>
        private void ClearUnlockAnimations() {
            foreach (KeyValuePair<int, UnlockZoneAnimationData> data in _currentUnlockAnimation) {
                DestroyUnlockAnimation(data.Value);
            }
            _currentUnlockAnimation.Clear();
        }

        /// <summary>
        /// Restores the description panel hidden in InitTravelZoneView and destroys the spawned
        /// lock object. The cloud is only deactivated, not destroyed, because it belongs to the
        /// global map view.
        /// </summary>
        private static void DestroyUnlockAnimation(UnlockZoneAnimationData u) {
            u.Animator.enabled = false;
            u.Animator.gameObject.SetActive(false);
            u.ZoneView.ShowDescriptionsPanel(true);
            Destroy(u.LockObject);
        }

        /// <summary>
        /// Camera parameters are snapped before the location state switches to the default state.
        /// </summary>
        public void OnClose() {
            _viewController.TrySnapGlobalCameraParameters();
            Game.Instance.Location.StateManager.SetState(MainStateDefault.Instance);
        }

        public override void HandleBack() {
            OnClose();
        }

        public override bool ShouldBeCached() {
            return false;
        }

        /// <summary>
        /// Cleanup runs first so views from the previous mode are gone, and it also disables the
        /// zone container, which is re-enabled just after. Camera parameters are applied last, once
        /// every anchored view exists.
        /// </summary>
        public void InitGlobalMap(GlobalMapView globalMapView, GameObject tourneyAnimation) {
            Cleanup();

            _cachedPvpInfos.Clear();
            _selectedZone = null;
            _currentView = globalMapView;
            _zoneInfosContainer.gameObject.SetActive(true);

            // Only DEFAULT-type zones get per-zone views; the tourney, festival and crusade views
            // are built separately below.
            List<TravelZone> travelZones =
                DataHelper.TravelMap.GetTravels().Where(z => z.Type == TravelZone.Types.ZoneType.DEFAULT).ToList();
            foreach (TravelZone zone in travelZones) {
                InitTravelZoneView(globalMapView, zone);
            }

            // The portal highlight is anchored at the portal's world position, but
            // EnableTutorialGuiObject shows it only while a tutorial is running or being
            // scheduled.
            if (_portalButton != null) {
                Vector3 pos = globalMapView.portalAnchor.transform.position;
                StartCoroutine(EnableTutorialGuiObject(_portalButton.transform, pos));
            }
            InitTourneyZoneView(globalMapView, tourneyAnimation);
            InitFestivalZoneView(globalMapView);
            InitCrusadeZoneView(globalMapView);
            SetGlobalMapCameraParameters();
        }

        /// <summary>
        /// Uses the camera parameters stored on the battle map controller when present; otherwise
        /// the touch handler refreshes itself. The handler is searched among the children of the
        /// global map camera's root object.
        /// </summary>
        private void SetGlobalMapCameraParameters() {
            BattleMapController bm = Main.Instance.Session.TravelMap;
            var globalMapTouchHandler = _viewController.GlobalMapCamera.transform.root.GetComponentInChildren<GlobalMapTouchHandler>();
            if (bm.CameraParameters != null) {
                globalMapTouchHandler.SetParameters(bm.CameraParameters);
            } else {
                globalMapTouchHandler.Refresh();
            }
        }

        /// <summary>
        /// Built only when the festival zones manager reports an active zone. The collider comes
        /// from fixed index 9, so zoneColliders must hold at least 10 entries or the indexer
        /// throws.
        /// </summary>
        private void InitFestivalZoneView(GlobalMapView globalMapView) {
            if (!Main.Instance.Session.TravelMap.FestivalZones.HasActive()) {
                return;
            }

            IZoneViewBuilder viewBuilder = new FestivalZoneViewBuilder();

            _festivalZoneInfo = CreateZoneInfoView();
            _festivalZoneInfo.Init(viewBuilder);
            _festivalZoneInfo.SetClickHandler(OnFestivalZoneClicked);

            const int festivalColliderIndex = 9;

            TravelZoneCollider col = globalMapView.zoneColliders[festivalColliderIndex];
            Collider collider = col.GetComponent<Collider>();
            // The UI anchor is the collider's bounds center plus the collider's own offset; the
            // tutorial highlight below uses this position.
            var uiPos = collider.bounds.center + col.uiAnchorOffset;
            GlobalMapAnchoredObject anchoredTourney = _festivalZoneInfo.gameObject.AddComponent<GlobalMapAnchoredObject>();
            anchoredTourney.Init(_zoneInfosContainer, Game.Instance.Location.BattleMapViews.GlobalMapCamera, uiPos);

            var worldPos = collider.bounds.center;
            anchoredTourney.Init(_zoneInfosContainer, Game.Instance.Location.BattleMapViews.GlobalMapCamera, worldPos);

            StartCoroutine(EnableTutorialGuiObject(_festivalZoneRect, uiPos));

            // Moving the view to the front of its parent's child list makes uGUI draw it behind
            // siblings that come later.
            _festivalZoneInfo.transform.SetAsFirstSibling();
        }

        /// <summary>
        /// Always built, unlike the festival and crusade views. The tourney animation is switched
        /// off first and turned back on only when the zone is neither locked nor disabled.
        /// </summary>
        private void InitTourneyZoneView(GlobalMapView globalMapView, GameObject tourneyAnimation) {
            IZoneViewBuilder viewBuilder = new TourneyZoneViewBuilder();

            _tourneyZoneInfo = CreateZoneInfoView();
            _tourneyZoneInfo.Init(viewBuilder);

            const int tourneyColliderIndex = 8;

            TravelZoneCollider col = globalMapView.zoneColliders[tourneyColliderIndex];
            Collider collider = col.GetComponent<Collider>();
            Vector3 uiPos = collider.bounds.center + col.uiAnchorOffset;
            tourneyAnimation.SetActive(false);

            // Locked shifts the anchor 1.65 units along world x, and disabled shifts it 2.5 units.
            // For example, a bounds center of (10, 0, 5) with a zero offset becomes (11.65, 0, 5)
            // when locked.
            if (viewBuilder.IsLocked()) {
                uiPos += new Vector3(1.65f, 0, 0);
            } else if (viewBuilder.IsDisabled()) {
                uiPos += new Vector3(2.5f, 0, 0);
            } else {
                string unlockAnimationKey = viewBuilder.GetUnlockAnimationDisplayedKey();
                // The key is saved before the animation is shown, so the unlock animation plays
                // once per account, on the first unlocked visit.
                if (!SharedData.AccountDependent.LoadBool(unlockAnimationKey, false)) {
                    SharedData.AccountDependent.SaveBool(unlockAnimationKey, true);
                    ShowUnlockAnimation(_tourneyZoneInfo.transform);
                }
                tourneyAnimation.SetActive(true);
            }
            GlobalMapAnchoredObject anchoredTourney = _tourneyZoneInfo.gameObject
                .AddComponent<GlobalMapAnchoredObject>();
            anchoredTourney.Init(_zoneInfosContainer, Game.Instance.Location.BattleMapViews.GlobalMapCamera, uiPos);

            _tourneyZoneInfo.transform.SetAsFirstSibling();

            StartCoroutine(EnableTutorialGuiObject(_tourneyRect, uiPos));
        }

        /// <summary>
        /// Skipped entirely when _crusadeRect is not assigned. The collider comes from fixed index
        /// 10, so zoneColliders needs at least 11 entries.
        /// </summary>
        private void InitCrusadeZoneView(GlobalMapView globalMapView) {
            if (_crusadeRect == null) {
                return;
            }

            IZoneViewBuilder viewBuilder = new CrusadeZoneViewBuilder();

            _crusadeZoneView = CreateZoneInfoView();
            _crusadeZoneView.Init(viewBuilder);

            const int crusadeColliderIndex = 10;

            TravelZoneCollider col = globalMapView.zoneColliders[crusadeColliderIndex];
            Collider collider = col.GetComponent<Collider>();
            Vector3 uiPos = collider.bounds.center + col.uiAnchorOffset;

            if (viewBuilder.IsLocked()) {
                uiPos += new Vector3(1.65f, 0, 0);
            } else if (viewBuilder.IsDisabled()) {
                uiPos += new Vector3(2.5f, 0, 0);
            } else {
                bool crusadeActive = Main.Instance.Session.CrusadeManager.HasActive;

                // An active crusade adds 6.0 on x, so an unlocked, active crusade with a center at
                // x=4 anchors at x=10.
                if (crusadeActive) {
                    uiPos += new Vector3(6.0f, 0, 0);
                }

                string unlockAnimationKey = viewBuilder.GetUnlockAnimationDisplayedKey();
                // The displayed key is saved even while a crusade is active, when the animation is
                // suppressed, so that account never sees this unlock animation later.
                if (!SharedData.AccountDependent.LoadBool(unlockAnimationKey, false)) {
                    SharedData.AccountDependent.SaveBool(unlockAnimationKey, true);

                    if (!crusadeActive) {
                        ShowUnlockAnimation(_crusadeZoneView.transform);
                    }
                }
            }

            GlobalMapAnchoredObject anchoredCrusade = _crusadeZoneView.gameObject.AddComponent<GlobalMapAnchoredObject>();
            anchoredCrusade.Init(_zoneInfosContainer, Game.Instance.Location.BattleMapViews.GlobalMapCamera, uiPos);

            StartCoroutine(EnableTutorialGuiObject(_crusadeRect, uiPos));

            _crusadeZoneView.transform.SetAsFirstSibling();
        }

        /// <summary>
        /// Waits one frame, then acts only during a tutorial or scheduled-tutorial setup. It
        /// refreshes the touch handler and snaps the camera before activating the highlight, and
        /// each call adds another anchoring component to the object.
        /// </summary>
        private IEnumerator EnableTutorialGuiObject(Component rectObject, Vector3 position) {
            yield return null;
            if (Main.Instance.Session.Tutorial.IsUnderAnyTutorial() || ScheduledTutorialEntity.IsSchedulingNow()) {
                GlobalMapTouchHandler touchHandler = _viewController.TryGetTouchHandler();

                touchHandler.Refresh();
                _viewController.TrySnapGlobalCameraParameters();

                rectObject.gameObject.SetActive(true);
                GlobalMapAnchoredObject anchoredTourney = rectObject.gameObject.AddComponent<GlobalMapAnchoredObject>();
                anchoredTourney.Init(_zoneInfosContainer, Game.Instance.Location.BattleMapViews.GlobalMapCamera, position);
            }
        }

        /// <summary>
        /// Instantiated without a parent; scale is reset to one and the object is activated, and
        /// the anchoring component added later places it.
        /// </summary>
        private ZoneView CreateZoneInfoView() {
            ZoneView zoneInfoView = Instantiate(_zoneInfoPrefab);
            zoneInfoView.gameObject.transform.localScale = Vector3.one;
            zoneInfoView.gameObject.SetActive(true);
            return zoneInfoView;
        }

        /// <summary>
        /// The animation is parented with worldPositionStays false, so its anchored position of (0,
        /// 100) is measured in the target's local space.
        /// </summary>
        private void ShowUnlockAnimation(Transform target) {
            var animationObject = Instantiate(_unlockAnimation);
            animationObject.transform.SetParent(target, false);
            animationObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 100);
        }

        private void InitTravelZoneView(GlobalMapView globalMapView, TravelZone zone) {
            // Zone ids below 10 get a leading "0", so zone 7 looks for "Collider_07" and zone 12
            // for "Collider_12"; a zone with no matching collider is logged and gets no view.
            var colliderName = "Collider_" + ((zone.ZoneId < 10) ? "0" + zone.ZoneId : string.Empty + zone.ZoneId);
            TravelZoneCollider col =
                globalMapView.zoneColliders.FirstOrDefault(item => item.name == colliderName);
            if (col == null) {
                Sh.Utils.Log.Logger.Error("BattleMapScreen.InitTravelZoneView no zone collider for zone " + zone.ZoneId);
                return;
            }

            ZoneView zoneView = CreateZoneInfoView();
            // Indexer assignment replaces any earlier entry for the same id instead of throwing;
            // Cleanup has already destroyed the old views.
            _zoneInfos[zone.ZoneId] = zoneView;
            // The lambda captures this loop's zone, so each view reports its own zone id.
            zoneView.SetClickHandler(() => OnZoneClicked(zone.ZoneId));
            var viewBuilder = new TravelZoneViewBuilder(zone);
            zoneView.Init(viewBuilder);

            // Zones with id 0 or 1 skip all cloud handling; from id 2 upward, every zone must have
            // a matching cloud.
            var lockedFirstZonesAmount = 2;
            Collider collider = col.GetComponent<Collider>();
            var worldPos = collider.bounds.center;
            CreateAnchoredUiObject(zoneView, worldPos, col.uiAnchorOffset);

            if (zone.ZoneId >= lockedFirstZonesAmount) {
                // Matches a cloud by parsing the last "_"-separated part of its name, so
                // "Cloud_05" gives 5 and matches zone 5. First throws if no cloud matches, and
                // int.Parse throws on a non-numeric suffix of any cloud checked before the match.
                Animator cloudAnimator = globalMapView.clouds.First(c => {
                    string lastPart = c.name.Split(new[] {"_"}, StringSplitOptions.RemoveEmptyEntries).Last();
                    int parsedZodeId = int.Parse(lastPart);
                    return parsedZodeId == zone.ZoneId;

                });
                // When the zone is unlocked, an existing key of any value means the animation
                // already played and the cloud is hidden. Otherwise the animation is set up and
                // the key saved, so it plays once per account. When the zone is locked, the
                // cloud's animator is just disabled.
                if (!viewBuilder.IsLocked()) {
                    string lockCloudKey = viewBuilder.GetUnlockAnimationDisplayedKey();
                    if (SharedData.AccountDependent.Contains(lockCloudKey)) {
                        cloudAnimator.gameObject.SetActive(false);
                    } else {
                        zoneView.ShowDescriptionsPanel(false);
                        cloudAnimator.gameObject.SetActive(true);
                        // The lock object is parented to the screen itself and then pinned to the
                        // zone's world position through the map's main camera.
                        var lockObject = Instantiate(_unlockAnimation);
                        lockObject.transform.SetParent(transform, false);
                        AnchorUiElementToWorldPos(lockObject.transform as RectTransform, worldPos, globalMapView.mainCamera);
                        // Add throws if this zone is already tracked; ClearUnlockAnimations in
                        // Cleanup empties the dictionary before any rebuild.
                        _currentUnlockAnimation.Add(zone.ZoneId, new UnlockZoneAnimationData {
                            Animator = cloudAnimator,
                            ZoneView = zoneView,
                            LockObject = lockObject
                        });
                        cloudAnimator.enabled = true;
                        SharedData.AccountDependent.SaveBool(lockCloudKey, true);
                    }
                } else {
                    cloudAnimator.enabled = false;
                }
            }
        }

        /// <summary>
        /// Activates the object and attaches an anchoring component that follows the world position
        /// plus offset through the global map camera.
        /// </summary>
        private void CreateAnchoredUiObject(Component rectObject, Vector3 position, Vector3 offset) {
            rectObject.gameObject.SetActive(true);
            GlobalMapAnchoredObject anchored = rectObject.gameObject.AddComponent<GlobalMapAnchoredObject>();
            anchored.Init(_zoneInfosContainer, Game.Instance.Location.BattleMapViews.GlobalMapCamera, position, offset);
        }

        private void AnchorUiElementToWorldPos(RectTransform uiElement, Vector3 worldPos, Camera cam) {
            Vector3 viewportPos = cam.WorldToViewportPoint(worldPos); //converts world position to viewport position (between (0,0) in bottom left and (1,1) in top right)
            // Scales the viewport fraction by the zone container's size. For example, viewport
            // (0.5, 0.25) in a 1000×800 container gives (500, 200).
            Vector3 proportionalPos = new Vector3(viewportPos.x * _zoneInfosContainer.rect.width, viewportPos.y * _zoneInfosContainer.rect.height, 0);

            uiElement.anchorMax = uiElement.anchorMin = Vector2.zero; //To correctly set the anchoredPosition
            uiElement.anchoredPosition = proportionalPos;
        }

        /// <summary>
        /// Layer 0's normalizedTime reaching 1 means the current state has played through at least
        /// once; 0.6 keeps the entry, 1.0 ends it. Keys are collected first and removed after the
        /// loop, because the dictionary cannot change while it is being enumerated.
        /// </summary>
        protected void Update() {
            if (_currentUnlockAnimation.Count > 0) {
                List<int> destroy = new List<int>();
                foreach (KeyValuePair<int, UnlockZoneAnimationData> data in _currentUnlockAnimation) {
                    UnlockZoneAnimationData map = data.Value;
                    float normalizedTime = map.Animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
                    if (normalizedTime < 1) {
                        continue;
                    }

                    map.ZoneView.ShowDescriptionsPanel(true);
                    map.Animator.gameObject.SetActive(false);
                    destroy.Add(data.Key);
                }

                for (int i = 0; i < destroy.Count; i++) {
                    if (_currentUnlockAnimation.ContainsKey(destroy[i])) {
                        UnlockZoneAnimationData data = _currentUnlockAnimation[destroy[i]];
                        DestroyUnlockAnimation(data);
                        _currentUnlockAnimation.Remove(destroy[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Delegates the click to the view controller, then hides every tutorial highlight.
        /// </summary>
        public void OnPortalClicked() {
            _viewController.OnPortalClicked();
            DisableAllTutorialGuiObjects();
        }

        /// <summary>
        /// _tourneyRect and _festivalZoneRect are used without a null check, so both must be
        /// assigned.
        /// </summary>
        private void DisableAllTutorialGuiObjects() {
            if (_portalButton != null) {
                _portalButton.gameObject.SetActive(false);
            }
            _tourneyRect.gameObject.SetActive(false);
            if (_crusadeRect != null) {
                _crusadeRect.gameObject.SetActive(false);
            }
            _festivalZoneRect.gameObject.SetActive(false);
        }

        public void OnTourneyClicked() {
            _viewController.OnTourneyClicked();
            DisableAllTutorialGuiObjects();
        }

        public void OnCrusadeClicked() {
            _viewController.OnCrusadeShipClicked();
            DisableAllTutorialGuiObjects();
        }

        public void OnFestivalZoneClicked() {
            _viewController.OnFestivalZoneClicked();
            DisableAllTutorialGuiObjects();
        }

        /// <summary>
        /// Unlike the special-zone handlers, this leaves the tutorial highlights untouched.
        /// </summary>
        public void OnZoneClicked(int zoneId) {
            _viewController.OnZoneClicked(zoneId);
        }

        /// <summary>
        /// If the view has a child named "Plane", a new "Points" object holds the ways, and point
        /// coordinates are mapped through the plane's position and rotation at unit scale. Without
        /// a plane, the identity matrix treats them as world coordinates.
        /// </summary>
        public void InitZoneMap(BattleMapView zoneView, TravelZone travelZone) {
            Cleanup();

            _currentView = zoneView;

            Transform pointsRoot = _currentView.transform;
            Transform plane = _currentView.transform.Find("Plane");
            Matrix4x4 pointsTransform = Matrix4x4.identity;
            if (plane != null) {
                pointsRoot = new GameObject().transform;

                pointsRoot.name = "Points";
                pointsRoot.SetParent(_currentView.transform);
                pointsTransform.SetTRS(plane.position, plane.rotation, Vector3.one);
            }
            _selectedZone = travelZone;
            // Tells each progress manager which zone is shown; BackToGlobalMap resets this to 0.
            _pveActivityProgressManagers.ForEach(item => item.SetSelectedZoneId(_selectedZone.ZoneId));
            InvasionController invasionController = Game.Instance.Location.Invasions;

            Camera mapCamera = zoneView.mainCamera;
            // Each point is mapped into plane space, then to screen space, and sorted by
            // descending screen y. A point at y=700 is created before one at y=300, so lower
            // points become later siblings and draw on top.
            IOrderedEnumerable<KeyValuePair<TravelPoint, Vector3>> kvps = travelZone.TravelPointsList
                .Select(tp => new KeyValuePair<TravelPoint, Vector3>(tp, mapCamera.WorldToScreenPoint(pointsTransform.MultiplyPoint(new Vector3(tp.PointX, tp.PointY, tp.PointZ)))))
                .OrderByDescending(kvp => kvp.Value.y);

            IList<TravelPointView> pvpViews = new List<TravelPointView>();
            foreach (KeyValuePair<TravelPoint, Vector3> kvp in kvps) {
                TravelPoint point = kvp.Key;
                TravelPointView pointView = CreatePointView(point.Id, kvp.Value);
                pointView.gameObject.name = "TravelPoint" + point.Id;
                pointView.Init(this, point, _selectedZone.ZoneId, invasionController.IsInvasionAvailable(point.Id));
                // A point's title moves to the shared titles container unless it is a PVP point
                // with no known PvP point behind it.
                if (point.PointType != TravelPoint.Types.Type.PVP
                    || Main.Instance.Session.TravelMap.PvP.HasPvpPointByTravelPointId(point.Id)) {
                    pointView.GetTitileTransform().SetParent(_pointsTitlesContainer);
                }
                // Each pass resets the ways root to the plane's position moved one unit back along
                // the camera's forward axis, that is, toward the camera, and to the plane's
                // rotation.
                pointView.CreateWays(pointsRoot);
                if (plane != null) {
                    pointsRoot.position = plane.position - mapCamera.transform.forward;
                    pointsRoot.rotation = plane.rotation;
                }

                if (point.PointType == TravelPoint.Types.Type.PVP) {
                    pvpViews.Add(pointView);
                }
            }

            // PVP views are moved to the end after all points exist so they draw above the others,
            // and the titles container goes last so titles sit above everything.
            foreach (TravelPointView pvpView in pvpViews) {
                pvpView.transform.SetAsLastSibling();
            }
            _pointsTitlesContainer.SetAsLastSibling();
            InitMapUi();
        }

        /// <summary>
        /// Shows the back button and HUD while hiding the home button, the reverse of the state
        /// Cleanup sets; the HUD's close action is OnClose.
        /// </summary>
        private void InitMapUi() {
            _backButton.gameObject.SetActive(true);
            _homeButton.gameObject.SetActive(false);
            _pointBack.gameObject.SetActive(true);

            _hud.gameObject.SetActive(true);
            _hud.Init(OnClose, LevelBar.LevelBarType.BattleMap);
        }

        /// <summary>
        /// The screen-space point is assigned as the world position after parenting with
        /// worldPositionStays false.
        /// </summary>
        private TravelPointView CreatePointView(int id, Vector3 position) {
            TravelPointView pointView = Instantiate(_travelPointPrefab);

            pointView.gameObject.transform.SetParent(_travelPointsContainer.transform, false);
            pointView.gameObject.transform.position = position;

            _pointsViews.Add(id, pointView);
            return pointView;
        }

        /// <summary>
        /// Clicks for points with no view on the current map are ignored.
        /// </summary>
        public void OnPointClicked(TravelPoint point) {
            if (_pointsViews != null && _pointsViews.ContainsKey(point.Id)) {
                _pointsViews[point.Id].HandleClick();
            }
        }

        /// <summary>
        /// Asks the controller to show the global map and resets each manager's selected zone id to
        /// 0.
        /// </summary>
        public void BackToGlobalMap() {
            Main.Instance.Session.TravelMap.ShowGlobalMap();
            _pveActivityProgressManagers.ForEach(item => item.SetSelectedZoneId(0));
        }

        /// <summary>
        /// Dropping the entry lets the next RefreshPvpInfo for this id store a new response.
        /// </summary>
        public void ClearCache(int pointId) {
            _cachedPvpInfos.Remove(pointId);
        }

        /// <summary>
        /// Returns silently when there is no entry or when Unity reports the view as destroyed
        /// through its overloaded null comparison.
        /// </summary>
        private void TryPerformActionOnPoint(int pointId, Action<TravelPointView> action) {
            if (!_pointsViews.ContainsKey(pointId)) {
                return;
            }
            TravelPointView pointView = _pointsViews[pointId];
            if (pointView == null) {
                return;
            }
            action(pointView);
        }

        /// <summary>
        /// The response is cached whether or not a view exists, but the view refresh and the static
        /// event happen only for an id present in _pointsViews.
        /// </summary>
        private void RefreshPvpInfo(PvpPointInfoResponse response) {
            if (!_cachedPvpInfos.ContainsKey(response.PvpPointInfo.PvpPointId)) {
                _cachedPvpInfos.Add(response.PvpPointInfo.PvpPointId, response);
            }

            TryPerformActionOnPoint(response.PvpPointInfo.PvpPointId,
                pointView => {
                    TravelPointPvpView view = pointView.GetComponentInChildren<TravelPointPvpView>();
                    if (view != null) {
                        view.Refresh(response);
                    }

                    if (PvpPointInfoResponseGot != null) {
                        PvpPointInfoResponseGot(_selectedZone.ZoneId, response);
                    }
                });
        }

        /// <summary>
        /// On the global map, every zone view refreshes itself; the tourney, festival and crusade
        /// views are not touched here. With a zone selected, the zone is fetched again by id and
        /// its click is replayed through the view controller.
        /// </summary>
        private void Refresh() {
            if (_selectedZone == null) {
                foreach (KeyValuePair<int, ZoneView> zone in _zoneInfos) {
                    zone.Value.Refresh();
                }
            } else {
                TravelZone currSelectedZone = DataHelper.TravelMap.GetZoneById(_selectedZone.ZoneId);
                OnZoneClicked(currSelectedZone.ZoneId);
            }

            if (OnRefresh != null) {
                OnRefresh();
            }
        }

        /// <summary>
        /// Destroy takes effect only at the end of the frame, so DetachChildren follows each loop
        /// to empty the containers right away. It leaves the cached PvP infos alone and resets the
        /// UI to its global-map defaults.
        /// </summary>
        private void Cleanup() {
            _selectedZone = null;
            for (int i = 0; i < _waypoints.childCount; ++i) {
                Destroy(_waypoints.GetChild(i).gameObject);
            }
            _waypoints.DetachChildren();

            for (int i = 0; i < _pointsTitlesContainer.childCount; ++i) {
                Destroy(_pointsTitlesContainer.GetChild(i).gameObject);
            }
            _pointsTitlesContainer.DetachChildren();

            foreach (ZoneView zone in _zoneInfos.Values) {
                if (zone != null) {
                    Destroy(zone.gameObject);
                }
            }
            _zoneInfos.Clear();

            if (_tourneyZoneInfo != null) {
                Destroy(_tourneyZoneInfo.gameObject);
                _tourneyZoneInfo = null;
            }

            if (_crusadeZoneView != null) {
                Destroy(_crusadeZoneView.gameObject);
                _crusadeZoneView = null;
            }

            if (_festivalZoneInfo != null) {
                Destroy(_festivalZoneInfo.gameObject);
                _festivalZoneInfo = null;
            }

            foreach (TravelPointView point in _pointsViews.Values) {
                Destroy(point.gameObject);
            }
            _pointsViews.Clear();
            _backButton.gameObject.SetActive(false);
            _pointBack.gameObject.SetActive(false);
            _hud.gameObject.SetActive(false);
            _zoneInfosContainer.gameObject.SetActive(false);
            _homeButton.gameObject.SetActive(true);

            ClearUnlockAnimations();
        }

        /// <summary>
        /// Returns null when no response is cached for the id.
        /// </summary>
        [CanBeNull]
        public PvpPointInfoResponse GetCachedPvpInfo(int travelPointId) {
            return !_cachedPvpInfos.ContainsKey(travelPointId) ? null : _cachedPvpInfos[travelPointId];
        }

        /// <summary>
        /// Holds what DestroyUnlockAnimation needs to undo one unlock animation: the cloud
        /// animator, the zone view whose panel was hidden, and the spawned lock object.
        /// </summary>
        private class UnlockZoneAnimationData {
            public Animator Animator { get; set; }

            public ZoneView ZoneView { get; set; }

            public GameObject LockObject { get; set; }
        }

        /// <summary>
        /// First throws if no InvasionProgressManager is present; CreatePveActivityProgressManagers
        /// always adds one, so the call depends on Awake having built the list.
        /// </summary>
        public void ShowInvasions() {
            IPveActivityProgressManager invasionsManager = _pveActivityProgressManagers.First(item => item is InvasionProgressManager);
            Main.Instance.GuiManager.ShowDialog<PveActivityProgressDialog>().Init(invasionsManager);
        }

        public void ShowRatingDialog() {
            Main.Instance.GuiManager.ShowDialog<RatingAndFriendsDialog>();
        }

        /// <summary>
        /// Null until a map has been initialized, and afterwards the camera of the most recently
        /// initialized view.
        /// </summary>
        public override Camera GetCameraForBlurredBackground() {
            if (_currentView == null) {
                return null;
            }
            return _currentView.mainCamera;
        }
    }
}
