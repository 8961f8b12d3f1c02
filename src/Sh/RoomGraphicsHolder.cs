/*
 * Loads each room's graphics from an asset bundle chosen by graphics quality and platform. It
 * keeps one inactive reference object per prefab name, together with its lightmap texture, index
 * and scale-offset, and hands out room graphics parented to a room. RequestRoomGraphic starts a
 * download and records it in _ongoingRequests; WatchForRequest polls it, and OnAssetsExtracted
 * builds the reference object and fills the lightmap maps. CreateRoomGraphic may be called only
 * after HasGraphicsFor returns true: the first call reuses the reference object itself, and later
 * calls clone it. A loaded reference object still unclaimed one frame after its request finishes
 * is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Sh;
using Sh.ResourceLoading.Requests;
using Sh.Rooms;
using Sh.Settings;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh
{
	public class RoomGraphicsHolder
	{
		public delegate void RoomGraphicsReadyDelegate(string prefabName);

		/// <summary>
		/// Marker put on a freshly loaded reference object. While it is present and enabled, the
		/// object has not been handed to a room yet, so the next CreateRoomGraphic takes the object
		/// itself and WatchForRequest may destroy it.
		/// </summary>
		private class MarkPrefabAsUnused : MonoBehaviour
		{
		}

		private static RoomGraphicsHolder _instance;

		private readonly Dictionary<string, GameObject> _prefabNameToReferenceObject = new Dictionary<string, GameObject>();

		private readonly Dictionary<string, Vector4> _prefabNameToLightmapOffset = new Dictionary<string, Vector4>();

		private readonly Dictionary<string, int> _prefabNameToLightmapIndex = new Dictionary<string, int>();

		/// <summary>
		/// Keeps the LightmapData registered for each index so CheckAndRestoreLightmaps can put it
		/// back if LightmapSettings.lightmaps is later shorter or has empty slots.
		/// </summary>
		private readonly Dictionary<int, LightmapData> _indexToLightmap = new Dictionary<int, LightmapData>();

		/// <summary>
		/// Downloads in flight, by prefab name. An entry lives from RequestRoomGraphic until
		/// WatchForRequest sees the request finish or StopAllLoading cancels it, and while it
		/// exists it blocks duplicate requests.
		/// </summary>
		private readonly Dictionary<string, IResourcesRequest<FakeRequestResult>> _ongoingRequests = new Dictionary<string, IResourcesRequest<FakeRequestResult>>();

		public static RoomGraphicsHolder Instance
		{
			get
			{
				return _instance ?? (_instance = new RoomGraphicsHolder());
			}
		}

		/// <summary>
		/// Forgets every loaded graphic and lightmap mapping and cancels downloads; the reference
		/// objects are dropped from the map but not destroyed here.
		/// </summary>
		public void CleanCache()
		{
			_prefabNameToReferenceObject.Clear();
			_prefabNameToLightmapOffset.Clear();
			_prefabNameToLightmapIndex.Clear();
			_indexToLightmap.Clear();
			StopAllLoading();
		}

		public void RequestRoomGraphic(string prefabName)
		{
			// Drops entries whose reference object Unity reports as destroyed, so such a graphic
			// is downloaded again instead of being treated as present.
			CleanupDestroyedGameObjects();
			if (HasGraphicsFor(prefabName))
			{
				return;
			}
			if (_ongoingRequests.ContainsKey(prefabName))
			{
				return;
			}
			// For prefab "Gym" this yields "gym_<quality>_<platform>.unity3d" under
			// "assets/rooms/"; only the prefab name is lowercased.
			string assetBundleName = prefabName.ToLower() + "_" + DeviceUtils.GetGraphicsQualityAsString() + "_" + DeviceUtils.Platform() + ".unity3d";
			IResourcesRequest<FakeRequestResult> assetsFromBundleAsync = Main.Instance.ResourcesManager.AssetBundles.GetAssetsFromBundleAsync<UnityEngine.Object>("assets/rooms/" + assetBundleName, delegate(UnityEngine.Object[] objects)
			{
				OnAssetsExtracted(objects, prefabName);
			}, null, true);
			_ongoingRequests.Add(prefabName, assetsFromBundleAsync);
			Main.Instance.StartCoroutine(WatchForRequest(assetsFromBundleAsync, prefabName));
		}

		/// <summary>
		/// Coroutine that polls once per frame. On failure it logs an error if the request was
		/// still registered, or a warning if StopAllLoading had already removed it, and then
		/// unregisters it.
		/// </summary>
		private IEnumerator WatchForRequest(IResourcesRequest<FakeRequestResult> request, string prefabName)
		{
			while (!request.IsFinished())
			{
				yield return null;
			}
			if (!request.Succeeded())
			{
				if (_ongoingRequests.ContainsKey(prefabName))
				{
					Sh.Utils.Log.Logger.Error("Cannot download graphics for room " + prefabName);
				}
				else
				{
					Sh.Utils.Log.Logger.Warning("Cannot download graphics for room (probably cancelled) " + prefabName);
				}
			}
			_ongoingRequests.Remove(prefabName);
			// Waits one more frame before checking whether a room claimed the loaded graphic; an
			// object that still carries an enabled marker is destroyed.
			yield return null;
			foreach (KeyValuePair<string, GameObject> prefab in _prefabNameToReferenceObject)
			{
				if (prefab.Key == prefabName && prefab.Value != null && prefab.Value.GetComponent<MarkPrefabAsUnused>() != null && prefab.Value.GetComponent<MarkPrefabAsUnused>().enabled)
				{
					UnityEngine.Object.Destroy(prefab.Value);
					CleanupDestroyedGameObjects();
					// Leaves the loop at once, since CleanupDestroyedGameObjects may change the
					// dictionary being enumerated.
					break;
				}
			}
		}

		private void OnAssetsExtracted(UnityEngine.Object[] allAssets, string prefabName)
		{
			// Assets that arrive when no game exists are discarded without building anything or
			// touching the lightmap maps.
			if (Game.Instance == null)
			{
				Sh.Utils.Log.Logger.WarningFormat("RoomGraphicsHolder.OnAssetsExtracted: no game {0}", prefabName);
				return;
			}
			GameObject modelAsset = GetAsset<GameObject>(allAssets, "_model");
			GameObject gameObject = UnityEngine.Object.Instantiate(modelAsset);
			// Negates x and z of the model's position and keeps y.
			gameObject.transform.position = new Vector3(0f - gameObject.transform.position.x, gameObject.transform.position.y, 0f - gameObject.transform.position.z);
			gameObject.name = prefabName;
			Texture2D lightmapTexture = GetAsset<Texture2D>(allAssets, "_lm");
			// Registers the texture through UIUtils.AddLightmap and caches the LightmapData found
			// at the returned index for later restoration.
			int lightmapIndex = Sh.UI.UIUtils.AddLightmap(lightmapTexture);
			_indexToLightmap[lightmapIndex] = LightmapSettings.lightmaps[lightmapIndex];
			TextAsset scaleOffsetAsset = GetAsset<UnityEngine.Object>(allAssets, "_lmScaleOffset") as TextAsset;
			// Reads four 32-bit floats (x, y, z, w) at byte offsets 0, 4, 8 and 12 in the
			// machine's byte order, so the asset must hold at least 16 bytes.
			Vector4 scaleOffset = new Vector4(BitConverter.ToSingle(scaleOffsetAsset.bytes, 0), BitConverter.ToSingle(scaleOffsetAsset.bytes, 4), BitConverter.ToSingle(scaleOffsetAsset.bytes, 8), BitConverter.ToSingle(scaleOffsetAsset.bytes, 12));
			_prefabNameToLightmapOffset[prefabName] = scaleOffset;
			_prefabNameToLightmapIndex[prefabName] = lightmapIndex;
			// Includes inactive children; material entries below are matched to these renderers
			// purely by position in this array.
			Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>(true);
			TextAsset materialInfoAsset = GetAsset<UnityEngine.Object>(allAssets, "_matInfo") as TextAsset;
			// An empty material-info asset leaves the model's own materials in place.
			if (materialInfoAsset.bytes.Length > 0)
			{
				// Layout: an Int32 renderer count, then per renderer a skipped string, an Int32
				// material count and, per material, a name and a shader string. A material with an
				// empty shader gets a null slot, and entries past the last renderer are read but
				// not applied.
				BinaryReader reader = new BinaryReader(new MemoryStream(materialInfoAsset.bytes), Encoding.UTF8);
				int rendererCount = reader.ReadInt32();
				for (int i = 0; i < rendererCount; i++)
				{
					reader.ReadString();
					int materialCount = reader.ReadInt32();
					Material[] materials = new Material[materialCount];
					for (int j = 0; j < materialCount; j++)
					{
						string material = reader.ReadString().ToLower();
						string shader = reader.ReadString();
						uint renderQueueOffset = 0u;
						materials[j] = ((!string.IsNullOrEmpty(shader)) ? Main.Instance.MaterialsManager.Get(material, shader, renderQueueOffset) : null);
					}
					Renderer renderer = ((renderers.Length <= i) ? null : renderers[i]);
					if (renderer != null)
					{
						renderer.sharedMaterials = materials;
					}
				}
			}
			// Marks the object unclaimed and hides it before storing it as the reference that
			// CreateRoomGraphic reuses or clones.
			gameObject.AddComponent<MarkPrefabAsUnused>();
			gameObject.SetActive(false);
			_prefabNameToReferenceObject[prefabName] = gameObject;
		}

		public bool HasGraphicsFor(string prefabName)
		{
			return _prefabNameToReferenceObject.ContainsKey(prefabName);
		}

		public GameObject CreateRoomGraphic(string prefabName, RoomBase room)
		{
			return InstantiateAndSetupLightmaps(prefabName, room);
		}

		private GameObject InstantiateAndSetupLightmaps(string prefabName, RoomBase room)
		{
			// The indexer throws KeyNotFoundException if the name was never loaded; the null check
			// below catches a reference object Unity destroyed while its entry remained.
			GameObject gameObject = _prefabNameToReferenceObject[prefabName];
			if (gameObject == null)
			{
				Sh.Utils.Log.Logger.Error("no room graphic for " + prefabName);
				return null;
			}
			// An unclaimed reference object is used itself, losing its marker and becoming active;
			// every later call clones it.
			bool isUnused = gameObject.GetComponent<MarkPrefabAsUnused>() != null && gameObject.GetComponent<MarkPrefabAsUnused>().enabled;
			GameObject roomGraphic = ((!isUnused) ? UnityEngine.Object.Instantiate(gameObject) : gameObject);
			if (isUnused)
			{
				gameObject.GetComponent<MarkPrefabAsUnused>().enabled = false;
				UnityEngine.Object.Destroy(gameObject.GetComponent<MarkPrefabAsUnused>());
				gameObject.SetActive(true);
			}
			// Keeps local transform values when parenting, so the negated position set at load
			// time becomes relative to the room.
			roomGraphic.transform.SetParent(room.transform, false);
			Renderer renderer = roomGraphic.GetComponent<Renderer>();
			// Lightmap data goes onto the root object's Renderer only, which must exist.
			renderer.lightmapIndex = _prefabNameToLightmapIndex[prefabName];
			renderer.lightmapScaleOffset = _prefabNameToLightmapOffset[prefabName];
			CheckAndRestoreLightmaps(renderer.lightmapIndex);
			return roomGraphic;
		}

		/// <summary>
		/// If the slot for index is missing or empty, grows the array to index+1, refills every
		/// cached slot up to index and writes the array back. For example, index 3 with a two-slot
		/// array becomes four slots, with 0 to 3 filled from _indexToLightmap where cached.
		/// </summary>
		private void CheckAndRestoreLightmaps(int index)
		{
			LightmapData[] lightmaps = LightmapSettings.lightmaps;
			if (lightmaps.Length > index && lightmaps[index] != null)
			{
				return;
			}
			if (lightmaps.Length <= index)
			{
				Array.Resize(ref lightmaps, index + 1);
			}
			foreach (KeyValuePair<int, LightmapData> pair in _indexToLightmap)
			{
				if (pair.Key <= index)
				{
					lightmaps[pair.Key] = pair.Value;
				}
			}
			LightmapSettings.lightmaps = lightmaps;
		}

		/// <summary>
		/// Collects keys first because a dictionary cannot be modified while it is enumerated;
		/// Unity's null comparison treats destroyed objects as null.
		/// </summary>
		private void CleanupDestroyedGameObjects()
		{
			List<string> list = new List<string>();
			foreach (KeyValuePair<string, GameObject> reference in _prefabNameToReferenceObject)
			{
				if (reference.Value == null)
				{
					list.Add(reference.Key);
				}
			}
			foreach (string item in list)
			{
				if (_prefabNameToReferenceObject[item] != null)
				{
					UnityEngine.Object.Destroy(_prefabNameToReferenceObject[item]);
				}
				_prefabNameToReferenceObject.Remove(item);
			}
		}

		/// <summary>
		/// Returns the first asset of type T, in array order, whose name ends with endsWith,
		/// ignoring case, or equals it when exactMatch is set. With endsWith null it returns the
		/// first T at all, and null if nothing matches. For example, "_model" matches "Room_Model".
		/// </summary>
		public static T GetAsset<T>(UnityEngine.Object[] assets, string endsWith = null, bool exactMatch = false) where T : UnityEngine.Object
		{
			foreach (UnityEngine.Object asset in assets)
			{
				if (asset is T && (endsWith == null || (exactMatch && !(asset.name.ToLower() != endsWith.ToLower())) || (!exactMatch && asset.name.ToLower().EndsWith(endsWith.ToLower()))))
				{
					return asset as T;
				}
			}
			return null;
		}

		public void StopAllLoading()
		{
			// Cancels each in-flight download and forgets it; if a cancelled request then finishes
			// unsuccessfully, WatchForRequest logs it as a warning.
			foreach (KeyValuePair<string, IResourcesRequest<FakeRequestResult>> ongoingRequest in _ongoingRequests)
			{
				ongoingRequest.Value.Cancel();
			}
			_ongoingRequests.Clear();
		}
	}
}
