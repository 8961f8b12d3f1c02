/*
 * Shows a placeholder dummy, sized to the room's cell width, while the room's graphic prefab loads
 * through RoomGraphicsHolder. The real graphic replaces the dummy only after its materials have
 * textures, and then loadedEvent is raised. ReloadRoom is the one entry point: it cancels any load
 * in progress, destroys the old graphic, spawns a new dummy and starts LoadRoom, which waits on
 * WaitForMaterial. Init has to run before Start, because Start reloads with the values Init
 * stored.
 */
using System;
using System.Collections;
using Sh.Rooms;
using Sh.Utils;
using UnityEngine;
using Log = Sh.Utils.Log;

namespace Sh
{
	public class RoomGraphicLoader : MonoBehaviour
	{
		public delegate void GraphicsLoaded(RoomGraphicLoader sender);

		public event GraphicsLoaded loadedEvent;

		private string _prefabName;
		private int _cellsWidth;
		private GameObject _roomGraphic;
		private GameObject _roomDummy;

		/// <summary>
		/// Handle of the running LoadRoom coroutine, kept so a later ReloadRoom can stop it; it is
		/// null when no load is in progress.
		/// </summary>
		IEnumerator _coroutine;
		
		public void Init(string prefabName, int cellsWidth)
		{
			_prefabName = prefabName;
			_cellsWidth = cellsWidth;
		}

		void Start()
		{
			// Offsets the stored width so that ReloadRoom's unchanged-arguments check fails and
			// the first load runs. After Init(name, 3) the field becomes 2, and ReloadRoom(name,
			// 3) then differs from it.
			_cellsWidth--;
			ReloadRoom(_prefabName, _cellsWidth + 1);
		}
		
		public void ReloadRoom(string prefabName, int cellsWidth)
		{
			if (_prefabName == prefabName && _cellsWidth == cellsWidth)
				return;

			if (_coroutine != null)
			{
				StopCoroutine(_coroutine);
				_coroutine = null;
			}

			if (_roomGraphic != null)
			{
				Destroy(_roomGraphic);
				_roomGraphic = null;
			}

			_cellsWidth = cellsWidth;
			_prefabName = prefabName;

			CreateDummy();
			_coroutine = LoadRoom();
			StartCoroutine(_coroutine);
		}

		private IEnumerator LoadRoom()
		{
			RoomGraphicsHolder.Instance.RequestRoomGraphic(_prefabName);
				
			// Checks once per frame until the holder has graphics for the prefab.
			while (!RoomGraphicsHolder.Instance.HasGraphicsFor(_prefabName))
				yield return null;
				
			_roomGraphic = RoomGraphicsHolder.Instance.CreateRoomGraphic(_prefabName, GetComponent<RoomBase>());
			yield return WaitForMaterial(_roomGraphic);
			
			RemoveDummy();
			if (loadedEvent != null)
				loadedEvent(this);
			_coroutine = null;
		}

		private IEnumerator WaitForMaterial(GameObject roomGraphic)
		{
			// Kept hidden while textures are missing, so an untextured graphic never shows over
			// the dummy.
			roomGraphic.SetActive(false);
			Action onMaterialLoaded = null;
			bool materialLoaded = false;
			// Looks at every material on every renderer, inactive renderers included. A non-null
			// material with no mainTexture means textures are still pending. When none is pending,
			// it activates the graphic, unsubscribes and ends the wait. A destroyed graphic also
			// ends the wait.
			onMaterialLoaded = (() =>
			{
				if (roomGraphic == null)
				{
					Log.Logger.Warning("TODO: RoomGraphicLoader.onMaterialLoaded no room");
					Main.Instance.MaterialsManager.MaterialInitialized -= onMaterialLoaded;
					materialLoaded = true;
					return;
				}

				bool load = false;
				foreach (var renderer in roomGraphic.GetComponentsInChildren<Renderer>(true))
				{
					foreach (var material in renderer.sharedMaterials)
					{
						if (material == null)
							continue;
						if (material.mainTexture == null)
						{
							load = true;
							break;
						}
					}

					if (load)
						break;
				}
				
				if (!load)
				{
					roomGraphic.SetActive(true);
					Main.Instance.MaterialsManager.MaterialInitialized -= onMaterialLoaded;
					materialLoaded = true;
				}
			});

			// The check runs on MaterialInitialized and also once per frame below, so completion
			// is seen even if the event never fires again.
			Main.Instance.MaterialsManager.MaterialInitialized += onMaterialLoaded;
			onMaterialLoaded();

			while (!materialLoaded)
			{
				yield return null;
				onMaterialLoaded();
			}
		}

		private void CreateDummy()
		{
			RemoveDummy();
			_roomDummy = RoomLoadingDummies.getInstance().CreateDummy(_cellsWidth);
			_roomDummy.transform.SetParent(transform, false);
			_roomDummy.transform.localPosition = Vector3.zero;
		}

		private void RemoveDummy()
		{
			if (_roomDummy != null)
			{
				Destroy(_roomDummy);
				_roomDummy = null;
			}
		}
	}
}
