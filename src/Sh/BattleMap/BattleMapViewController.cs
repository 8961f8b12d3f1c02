/*
 * Loads, shows and hides the 3D map scenes. One global map is kept in static fields and survives
 * scene loads. Zone maps are instantiated on request and destroyed when another view is shown.
 * Init must run before any Show call: on first use it builds the global map with its portal,
 * tourney animation and crusade ship, and each call then subscribes the click and crusade-state
 * handlers. Show methods first hide the current view, then restore lightmap indices and fit the
 * camera to the screen's aspect ratio. Most click handlers save the global camera's parameters
 * before handing off to session managers.
 */
using System;
using System.Linq;
using Sh.ClientCore.Scripts.UnityUI.Screens.BattleMap;
using Sh.Festivals.TravelZone;
using Sh.Portal;
using Sh.Settings;
using Sh.UI;
using Sh.Utils.Log;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.BattleMap
{
	public class BattleMapViewController
	{
		/// <summary>
		/// Prefix of the global map's lightmap texture names, as matched by FindLightMapIndices.
		/// </summary>
		private const string _globalMapViewKey = "GlobalMap";
		/// <summary>
		/// Static, so every controller instance shares the single global map that the first Init
		/// creates.
		/// </summary>
		private static GlobalMapView _globalMapView;
		/// <summary>
		/// Only the currently shown zone or clan-war map. It is null while the global map or
		/// nothing is shown.
		/// </summary>
		private BattleMapView _zoneMapView;
		private static PortalView _portalView;
		private static CrusadeShipViewController _crusadeShip;
		private static GameObject _tourneyFightAnimation;

		public GameObject TourneyFightAnimation { get { return _tourneyFightAnimation; } }

		public void Init()
		{
			// The global map is built once. DontDestroyOnLoad below keeps it alive across scene
			// loads, so later Init calls skip this block.
			if (_globalMapView == null)
			{
				var globalScreen = UnityEngine.Resources.Load<GameObject>("Prefabs/BattleMap/GlobalMap");
				var globalMapInstance = UnityEngine.Object.Instantiate(globalScreen);

				UIUtils.SetLayerRecursively(globalMapInstance, UnityEngine.LayerMask.NameToLayer(LayersHelper.Map3d));
				globalMapInstance.transform.SetParent(Main.Instance.transform.parent);
				// Negates x and z and keeps y. For example, a prefab at (3, 0, 5) ends up at (-3,
				// 0, -5). ShowZoneMapView does the same for zone maps.
				globalMapInstance.transform.position = new Vector3(-globalMapInstance.transform.position.x, globalMapInstance.transform.position.y, -globalMapInstance.transform.position.z);

				_globalMapView = globalMapInstance.GetComponent<GlobalMapView>();

                var portalScreen = UnityEngine.Resources.Load<GameObject>("Prefabs/BattleMap/PortalSkel");
                var portalInstance = UnityEngine.Object.Instantiate(portalScreen);

                UIUtils.SetLayerRecursively(portalInstance, UnityEngine.LayerMask.NameToLayer(LayersHelper.Map3d));
                portalInstance.transform.SetParent(_globalMapView.portalAnchor);
				portalInstance.transform.localPosition = Vector3.zero;

				_portalView = portalInstance.GetComponent<PortalView>();


				var tourneyScreen = UnityEngine.Resources.Load<GameObject>("Prefabs/BattleMap/MapTournamentFight");
				// Parented with worldPositionStays false and then centred on the anchor. The layer
				// is set afterwards, so every child ends up on Map3d.
				_tourneyFightAnimation = UnityEngine.Object.Instantiate( tourneyScreen, _globalMapView.torneyAnchor, false);
				_tourneyFightAnimation.transform.localPosition = Vector3.zero;
				UIUtils.SetLayerRecursively(_tourneyFightAnimation, UnityEngine.LayerMask.NameToLayer(LayersHelper.Map3d));

				_crusadeShip = _globalMapView.transform.Find("Ship").GetComponent<CrusadeShipViewController>();

                GameObject.DontDestroyOnLoad(_globalMapView.gameObject);
            }
            // Runs on every Init, even when the global map already existed. Each call adds another
            // set of handlers, which Dispose removes once.
            InitGlobalMapView();
		}

		private void InitGlobalMapView()
		{
			_globalMapView.OnZoneClicked += OnZoneClicked;
			_globalMapView.OnPortalClicked += OnPortalClicked;
			_globalMapView.OnOtherZoneClicked += OnOtherZoneClicked;
			_globalMapView.OnTourneyClicked += OnTourneyClicked;
			_globalMapView.OnFestivalZoneClicked += OnFestivalZoneClicked;
			_globalMapView.OnCrusadeShipClicked += OnCrusadeShipClicked;

            _portalView.Init();

			Main.Instance.Session.CrusadeManager.ShortStateUpdated += OnCrusadeStateUpdated;
			// Applied once straight away, so the ship shows the current crusade state before any
			// update event arrives.
			OnCrusadeStateUpdated();

			// The global map starts hidden; ShowGlobalMap is what activates it.
			if (_globalMapView.gameObject.activeSelf)
				_globalMapView.gameObject.SetActive(false);
		}

		public void Dispose()
		{
			// During application quit this returns at once, without unsubscribing or hiding
			// anything.
			if (Main.Instance.IsApplicationQuiting)
				return;
			Main.Instance.Session.CrusadeManager.ShortStateUpdated -= OnCrusadeStateUpdated;

			_portalView.Uninit();

            _globalMapView.OnZoneClicked -= OnZoneClicked;
			_globalMapView.OnPortalClicked -= OnPortalClicked;
			_globalMapView.OnOtherZoneClicked -= OnOtherZoneClicked;
			_globalMapView.OnTourneyClicked -= OnTourneyClicked;
			_globalMapView.OnFestivalZoneClicked -= OnFestivalZoneClicked;
			_globalMapView.OnCrusadeShipClicked -= OnCrusadeShipClicked;

			// The global map is only deactivated, not destroyed, so a later Init reuses it.
			_globalMapView.gameObject.SetActive(false);
		}

		public void OnZoneClicked(int zoneId)
		{
			// Stores the current global camera parameters in the travel map before switching away.
			TrySnapGlobalCameraParameters();
			Main.Instance.Session.TravelMap.ShowZoneMap(zoneId);
		}

		public GlobalMapView ShowGlobalMap()
		{
			HideCurrentView();
			return ShowGlobalMapView();
		}

		public BattleMapView ShowZoneMap(int zoneId)
		{
			HideCurrentView();
			var zoneIdStr = zoneId.ToString();
			// Pads single-digit ids to two digits: zone 7 loads "Map_07", while zone 12 loads
			// "Map_12".
			if (zoneIdStr.Length == 1)
				zoneIdStr = "0" + zoneIdStr;
			var mapName = "Map_" + zoneIdStr;
			return ShowZoneMapView(mapName);
		}

		public BattleMapView ShowClanWarMap()
		{
			HideCurrentView();
			return ShowZoneMapView("Map_ClanWar");
		}

		public void OnTourneyClicked()
		{
			TrySnapGlobalCameraParameters();
			Main.Instance.Session.TourneyManager.TryOpenUi();
		}

		public void OnPortalClicked()
		{
			TrySnapGlobalCameraParameters();
			Main.Instance.Session.TravelMap.Portal.TryOpenUi();
		}

		public void OnOtherZoneClicked()
		{
			Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Common.NotImplemented"));
		}

		public void OnFestivalZoneClicked()
		{
			// With an active festival, the first available festival zone opens like a normal zone,
			// but only if its click result allows it. Otherwise its own failure message is shown.
			if (Main.Instance.Session.TravelMap.FestivalZones.HasActive())
			{
				FestivalContentTravelZoneProvider zone = Main.Instance.Session.TravelMap.FestivalZones.GetFirstAvailable();
				FestivalContentTravelZoneProvider.FestivalTravelZoneClickResult clickResult = zone.GetZoneClickedResult();
				if (clickResult.Result)
				{
					OnZoneClicked(zone.ZoneId);
				}
				else
				{
					clickResult.ShowFailMessage();
				}
			}
			else
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.TravelMap.SeasonEvent.CompleatedEventMessage"));
			}
		}

		public void OnCrusadeShipClicked()
		{
			TrySnapGlobalCameraParameters();
			Main.Instance.Session.CrusadeManager.TryOpenUi();
		}

		private void OnCrusadeStateUpdated()
		{
			// Checks are made in priority order: an active crusade wins, then disabled (not
			// enabled, or restricted by the throne room), and otherwise available. A null Price is
			// passed as true, which the ship shows as the kraken.
			if (Main.Instance.Session.CrusadeManager.HasActive)
				_crusadeShip.SetActiveState();
			else if (!Main.Instance.Session.CrusadeManager.IsEnabled || Main.Instance.Session.CrusadeManager.IsRestrictedByThroneRoom())
				_crusadeShip.SetDisabledState();
			else
				_crusadeShip.SetAvailableState(Main.Instance.Session.CrusadeManager.Price == null);
		}

		private void HideCurrentView()
		{
			// The global map is only deactivated here, while a zone map is destroyed outright.
			if (_globalMapView.gameObject.activeSelf)
				_globalMapView.gameObject.SetActive(false);

			if (_zoneMapView != null)
				UnityEngine.Object.Destroy(_zoneMapView.gameObject);

			_zoneMapView = null;
		}

		private GlobalMapView ShowGlobalMapView()
		{
			// An already active global map is returned as is, without reapplying lightmaps or
			// camera settings.
			if (_globalMapView.gameObject.activeSelf)
				return _globalMapView;

			_globalMapView.gameObject.SetActive(true);

			// Lightmaps are restored only when the view lists renderers.
			if (_globalMapView.renderers.Length > 0)
				RestoreLightmapSettings(_globalMapView, FindLightMapIndices(_globalMapViewKey));

			_globalMapView.mainCamera.cullingMask = UnityEngine.LayerMask.GetMask(LayersHelper.Map3d);
			CorrectCameraWithCurve(_globalMapView.mainCamera,
				_globalMapView.minAspectSettings, _globalMapView.maxAspectSettings, _globalMapView.interpolationCurve);

            _portalView.SetCamera(_globalMapView.mainCamera);

			// Each cloud animator's name must end in "_<zoneId>". For example, "Cloud_3" gives
			// zone 3, and that cloud is hidden once account data contains "new_open_zone_3".
			// int.Parse throws if the last part is not a number.
			for (int index = 0; index < _globalMapView.clouds.Length; index++)
			{
				Animator anim = _globalMapView.clouds[index];
				int zoneId = int.Parse(anim.name.Split(new[] {"_"}, StringSplitOptions.None).Last());
				if (SharedData.AccountDependent.Contains("new_open_zone_" + zoneId))
					anim.gameObject.SetActive(false);
				else
					anim.gameObject.SetActive(true);
			}
			_globalMapView.SetFestivalIslandActive(Main.Instance.Session.TravelMap.FestivalZones.HasActive());
			return _globalMapView;
		}

		private BattleMapView ShowZoneMapView(string mapPrefabName)
		{
			var battleMapWindowObject = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<GameObject>("Prefabs/BattleMap/" + mapPrefabName));
			_zoneMapView = battleMapWindowObject.GetComponent<BattleMapView>();

			battleMapWindowObject.transform.SetParent(Main.Instance.transform.parent);
			UIUtils.SetLayerRecursively(battleMapWindowObject, UnityEngine.LayerMask.NameToLayer(LayersHelper.Map3d));
			battleMapWindowObject.transform.position = new Vector3(-battleMapWindowObject.transform.position.x, battleMapWindowObject.transform.position.y, -battleMapWindowObject.transform.position.z);

			if (_zoneMapView.renderers.Length > 0)
				RestoreLightmapSettings(_zoneMapView, FindLightMapIndices(mapPrefabName));

			_zoneMapView.mainCamera.cullingMask = UnityEngine.LayerMask.GetMask(LayersHelper.Map3d);
			// Zone maps blend position linearly, whereas the global map shapes its position with
			// the curve.
			CorrectCameraWithLerp(_zoneMapView.mainCamera, _zoneMapView.minAspectSettings, _zoneMapView.maxAspectSettings);

			return _zoneMapView;
		}

		/// <summary>
		/// Each entry's lightmapIndex is a local index into lightmapIndices, translated here into
		/// the index in the global LightmapSettings array. A local index past the array's end
		/// throws.
		/// </summary>
		private void RestoreLightmapSettings(BattleMapView view, int[] lightmapIndices)
		{
			foreach (var entry in view.renderers)
			{
				if (entry == null || entry.renderer == null)
					continue;

				entry.renderer.lightmapIndex = lightmapIndices[entry.lightmapIndex];
				entry.renderer.lightmapScaleOffset = entry.lightmapOffsets;
			}
		}

		private void CorrectCameraWithLerp(UnityEngine.Camera cam, BattleMapView.CameraSettings minAspectSettings, BattleMapView.CameraSettings maxAspectSettings)
		{
			var lerpValue = CalcScreenCoefficient();
			cam.transform.position = Vector3.Lerp(minAspectSettings.position, maxAspectSettings.position, lerpValue);
			cam.fieldOfView = Mathf.Lerp(minAspectSettings.fov, maxAspectSettings.fov, lerpValue);
		}

		private void CorrectCameraWithCurve(UnityEngine.Camera cam, BattleMapView.CameraSettings minAspectSettings, BattleMapView.CameraSettings maxAspectSettings, AnimationCurve curve)
		{
			var lerpValue = CalcScreenCoefficient();
			// The curve shapes only the position; the field of view still uses the raw coefficient
			// linearly.
			var curveValue = curve.Evaluate(lerpValue);

			var positionDiff = maxAspectSettings.position - minAspectSettings.position;
			var resultPosition = minAspectSettings.position + positionDiff * curveValue;

			cam.transform.position = resultPosition;
			cam.fieldOfView = Mathf.Lerp(minAspectSettings.fov, maxAspectSettings.fov, lerpValue);
		}

		/// <summary>
		/// Returns the long side divided by the short side, minus 1, clamped to 0..1, so
		/// orientation does not matter. For example, 1920x1080 gives 1.778 - 1 = 0.778, a square
		/// screen gives 0, and 2400x1080 gives 1.22, which clamps to 1.
		/// </summary>
		private float CalcScreenCoefficient()
		{
			var maximalAspect = Screen.width <= Screen.height ? Screen.height : Screen.width;
			var minimalAspect = Screen.height >= Screen.width ? Screen.width : Screen.height;
			var min = .0f;
			var max = 1f;

			var result = maximalAspect / (float)minimalAspect - 1;
			return Mathf.Clamp(result, min, max);
		}

		/// <summary>
		/// First collects the positions of already loaded lightmaps whose colour texture name
		/// starts with key + "_lm". If there are none, it loads key_lm from Resources (throwing if
		/// it is absent), then key_lm_1, key_lm_2 and so on until one is missing. Each is
		/// registered through UIUtils.AddLightmap, and the index it returns is kept. Order in the
		/// result is the local order that renderer entries refer to.
		/// </summary>
		private int[] FindLightMapIndices(string mapKey)
		{
			var lightmaps = UnityEngine.LightmapSettings.lightmaps.ToList();
			var ourIndicesList = lightmaps.Where(item => item.lightmapColor.name.StartsWith(mapKey + "_lm")).Select(item => lightmaps.IndexOf(item)).ToList();

			if (!ourIndicesList.Any())
			{
				var lightmap = UnityEngine.Resources.Load<Texture2D>("Prefabs/BattleMap/" + mapKey + "_lm");
				if (lightmap == null)
					throw new System.Exception("Can't find battleMap lights with name " + mapKey + "_lm");

				ourIndicesList.Add(UIUtils.AddLightmap(lightmap));

				var i = 1;
				do
				{
					lightmap = UnityEngine.Resources.Load<Texture2D>("Prefabs/BattleMap/" + mapKey + "_lm_" + i++);
					if (lightmap != null)
						ourIndicesList.Add(UIUtils.AddLightmap(lightmap));

				} while (lightmap != null);
			}

			return ourIndicesList.ToArray();
		}

		public void HideView()
		{
			HideCurrentView();
		}

		public UnityEngine.Camera GlobalMapCamera
		{
			get
			{
				// Logs an error and returns null when the global map does not exist or is inactive
				// in the hierarchy.
				if (_globalMapView == null || !_globalMapView.gameObject.activeInHierarchy)
				{
					Logger.Error("_globalMapView isn't active!");
					return null;
				}

				return _globalMapView.mainCamera;
			}
		}

		public bool GlobalMapActive
		{
			get
			{
				return _globalMapView != null && _globalMapView.gameObject.activeInHierarchy;
			}
		}

		/// <summary>
		/// Does nothing unless the global map is active. It looks up the touch handler under the
		/// camera's root, clears its pending touches, and stores its Parameters in the travel map.
		/// </summary>
		public void TrySnapGlobalCameraParameters()
		{
			if (GlobalMapActive)
			{
				var touchHandler = GlobalMapCamera.transform.root.GetComponentInChildren<GlobalMapTouchHandler>();
				touchHandler.ClearTouches();
				var map = Main.Instance.Session.TravelMap;
				map.SetCameraParameters(touchHandler.Parameters);
			}
		}

		/// <summary>
		/// Returns null whenever the global map is not active.
		/// </summary>
		public GlobalMapTouchHandler TryGetTouchHandler()
		{
			if (GlobalMapActive)
				return GlobalMapCamera.transform.root.GetComponentInChildren<GlobalMapTouchHandler>();
			return null;
		}
	}
}
