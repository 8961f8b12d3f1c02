/*
 * Shows trophy models in a RawImage by rendering them offscreen. It makes a render texture sized
 * to the target, instantiates a TrophyUICamera prefab that renders into it, loads trophy prefabs
 * from Resources and docks them at the camera's placements. RenderOne rebuilds everything for a
 * single trophy, with optional glow. RenderForRoom updates a full set by placement id and keeps
 * the camera and texture across calls. Cleanup frees every view, the camera and both textures, and
 * OnDestroy calls it.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Trophy;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Trophy
{
	public class TrophyUIModelRenderer : MonoBehaviour
	{
		[SerializeField] private RawImage _target;
		[SerializeField] private RawImage _glowTarget;
		[SerializeField] private TrophyUICamera _cameraPrefab;

		private RenderTexture _texture;
		private RenderTexture _glowTexture;
		private TrophyUICamera _renderCamera;
		/// <summary>
		/// GlowType.None has no entry, so callers must check for None before looking up a colour.
		/// </summary>
		private readonly Dictionary<GlowType, Color> _glowColors = new Dictionary<GlowType, Color>()
		{
			{ GlowType.Light, UI.UIUtils.HexToColor("E8E87B") },
			{ GlowType.Grayscale, UI.UIUtils.HexToColor("C7C7C7") },
			{ GlowType.Dark, UI.UIUtils.HexToColor("004656") }
		};
		private readonly List<TrophyObject> _trophyObjects = new List<TrophyObject>();

		public void Cleanup()
		{
			foreach (TrophyObject trophyObj in _trophyObjects)
			{
				Destroy(trophyObj.TrophyView);
			}

			_trophyObjects.Clear();

			if (_renderCamera != null)
			{
				_renderCamera.Destroy();
			}

			_renderCamera = null;

			if (_texture != null)
			{
				Destroy(_texture);
			}

			_texture = null;

			if (_glowTexture != null)
			{
				Destroy(_glowTexture);
			}

			_glowTexture = null;
		}

		public void RenderOne(string trophyModelName, GlowType glowType, bool isHidden)
		{
			Cleanup();

			//Create Render textures
			CreateRenderTexture();
			if (glowType != GlowType.None)
			{
				// The glow texture is half the main texture's size in each axis. For example, a
				// 360x180 main texture gives a 180x90 glow texture.
				_glowTexture = new RenderTexture(_texture.width / 2, _texture.height / 2, 16)
				{
					useMipMap = false,
					autoGenerateMips = false
				};
				_glowTarget.texture = _glowTexture;
				_glowTarget.color = _glowColors[glowType];
				_glowTarget.gameObject.SetActive(true);
			}
			else
			{
				_glowTarget.gameObject.SetActive(false);
			}

			//Create RenderToUI camera
			CreateCamera();

			//Render glow texture
			if (glowType != GlowType.None)
			{
				_renderCamera.SetGlowRenderTex(_glowTexture);
			}

			//Create trophy
			TrophyViewSettings settings;
			GameObject trophyView = CreateTrophyObject(trophyModelName, out settings);
			// The record stores placement 0, but the view is docked at the centre anchor,
			// placement 1, below.
			_trophyObjects.Add(new TrophyObject { PlacementId = 0, TrophyId = trophyModelName, TrophyView = trophyView, TrophyViewSettings = settings });

			LayersHelper.SetLayerRecursively(LayerMask.NameToLayer(LayersHelper.LayerRenderToUI), trophyView);
			// A hidden trophy is docked with its rotator turned off.
			_renderCamera.DockRenderObjectInCenter(trophyView, !isHidden);

			if (settings != null)
			{
				// Per-model UI offset and uniform scale are applied after docking, because docking
				// resets the local transform.
				settings.gameObject.transform.localPosition = settings.uiOffset;
				settings.gameObject.transform.localScale = new Vector3(settings.uiScale, settings.uiScale, settings.uiScale);
			}
		}

		public void EnableDesaturation()
		{
			_target.material = Main.Instance.MaterialsCollection.DesaturateMaterial;
		}

		public void EnableSilhouetteEffect()
		{
			_target.material = Main.Instance.MaterialsCollection.SilhouetteMaterial;
		}

		// this method updates trophies. Show all present  + remove the missing and add a new one
		public void RenderForRoom(Dictionary<int, string> trophyIds)
		{
			// The camera and texture are rebuilt only when missing, so repeated calls keep them
			// and only the trophy set changes.
			if (_renderCamera == null || _texture == null)
			{
				Cleanup();

				CreateRenderTexture();
				CreateCamera();
			}

			// Trophies are matched by model name. Any view whose name is no longer among the
			// values is destroyed before new ones are added.
			TrophyObject[] removeTrophies = _trophyObjects.Where(t => trophyIds.Values.All(id => id != t.TrophyId)).ToArray();
			foreach (TrophyObject trophyRemove in removeTrophies)
			{
				Destroy(trophyRemove.TrophyView);
				_trophyObjects.Remove(trophyRemove);
			}

			foreach (KeyValuePair<int, string> trophy in trophyIds)
			{
				// If two keys share one model name, both find the same object, which ends up
				// docked at the later key's placement.
				TrophyObject trophyObj = _trophyObjects.FirstOrDefault(t => t.TrophyId == trophy.Value);
				if (trophyObj == null)
				{
					TrophyViewSettings settings;
					GameObject trophyView = CreateTrophyObject(trophy.Value, out settings);
					trophyObj = new TrophyObject { TrophyView = trophyView, TrophyId = trophy.Value, TrophyViewSettings = settings };
					_trophyObjects.Add(trophyObj);
				}

				trophyObj.PlacementId = trophy.Key;

				LayersHelper.SetLayerRecursively(LayerMask.NameToLayer(LayersHelper.LayerRenderToUI), trophyObj.TrophyView);
				_renderCamera.DockRenderObject(trophyObj.TrophyView, trophyObj.PlacementId);

				// Shield pedestals move the model by shieldUiOffset instead of leaving it at the
				// anchor origin.
				if (trophyObj.TrophyViewSettings != null && DataHelper.Trophy.IsShieldPedestal(trophy.Key))
				{
					trophyObj.TrophyView.transform.localPosition = trophyObj.TrophyViewSettings.shieldUiOffset;
				}
			}
		}

		private GameObject CreateTrophyObject(string trophyName, out TrophyViewSettings viewSettings)
		{
			// The prefab path is "Prefabs/Trophy/" plus the model name. The cast and Instantiate
			// assume that such a prefab exists.
			var modelPrefab = (GameObject)Resources.Load("Prefabs/Trophy/" + trophyName);
			GameObject trophy = Instantiate(modelPrefab);
			viewSettings = trophy.GetComponent<TrophyViewSettings>();
			if (viewSettings != null && viewSettings.quad != null)
			{
				viewSettings.quad.SetActive(false);
			}

			trophy.name = "RenderToUI_" + trophyName;
			return trophy;
		}

		private void CreateRenderTexture()
		{
			Rect rect = _target.rectTransform.rect;

			// The texture is 1.2 times the on-screen pixel size. For example, a 200x100 rect at
			// scale factor 1.5 gives 1.8 times that, which is 360x180 after CeilToInt.
			float scaleInterpolantFromMainTex = _target.canvas.scaleFactor * 1.2f;
			int width = Mathf.CeilToInt(rect.width * scaleInterpolantFromMainTex);
			int height = Mathf.CeilToInt(rect.height * scaleInterpolantFromMainTex);

			_texture = new RenderTexture(width, height, 16)
			{
				useMipMap = false,
				autoGenerateMips = false,
				antiAliasing = 1
			};
			_target.texture = _texture;
			_target.gameObject.SetActive(true);
		}

		private void CreateCamera()
		{
			// Needs _texture to be created first, since the new camera targets it at once.
			_renderCamera = Instantiate(_cameraPrefab);
			_renderCamera.SetRenderTex(_texture);
		}

		protected void OnDestroy()
		{
			Cleanup();
		}

		private class TrophyObject
		{
			public int PlacementId;
			public string TrophyId;
			public GameObject TrophyView;
			public TrophyViewSettings TrophyViewSettings;
		}

		public enum GlowType
		{
			None,
			Light,
			Grayscale,
			Dark,
		}
	}
}
