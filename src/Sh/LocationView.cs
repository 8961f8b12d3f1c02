/*
 * Builds the location's outer shell from the current location bounds: ground tiles, side walls,
 * top wall, roof, helipad and windows. Start hides the template objects that later get cloned.
 * SetDirty marks the view, and Update rebuilds at most once per frame, or at once when requested.
 * Rebuild moves the back wall and bottom tile, then runs sub-rebuilds whose later steps read
 * positions set by earlier ones. Last, it refreshes the optional background and weather
 * components.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Location;
using Sh.Rooms;
using Sh.Settings;
using static Sh.Settings.Room;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
	public class LocationView : MonoBehaviour
	{
		[SerializeField] private LocationViewSettings _background;
		[SerializeField] private CustomizedAmbientController _ambient;
		[SerializeField] private LocationAudioController _locationAudio;
		private bool _dirty;

		protected void Start()
		{
			if (_background == null)
			{
				Logger.Error("no DrawGroundSettings found");
				return;
			}

			// Prefabs stay in the scene as inactive templates; AddWallTile and RebuildRoof clone
			// them and activate the clones.
			foreach (var tile in _background._verticalWallTilesPrefabs)
			{
				tile.SetActive(false);
			}

			foreach (var tile in _background._verticalBackTilesPrefabs)
			{
				tile.SetActive(false);
			}
			foreach (var tile in _background._roofTiles)
			{
				tile.SetActive(false);
			}

			// Moves it under the roof tiles' parent while keeping its world position, so clones of
			// it land in the same hierarchy as the other roof tiles.
			_background._lastRoofTile.transform.SetParent(_background._roofTiles[0].transform.parent, true);
			_background._lastRoofTile.SetActive(false);

			_background._bricksDrawer.AddCollider();
		}

		public LocationViewSettings GetSettings()
		{
			return _background;
		}

		public CustomizedAmbientController GetAmbientController()
		{
			return _ambient;
		}

		public LocationAudioController GetLocationAudio()
		{
			return _locationAudio;
		}

		public Transform GetBackgroundTransform()
		{
			return _background.transform;
		}

		public void OnRoomConstructionComplete(RoomBase room)
		{
			// Only a finished throne marks the view for rebuild.
			if (room.Room.Type == Types.Type.THRONE)
			{
				SetDirty();
			}
		}

		protected void Update()
		{
			if (_dirty)
			{
				Rebuild();
			}
		}

		/// <summary>
		/// Several calls in one frame lead to a single rebuild in Update. Passing true rebuilds now
		/// and clears the flag, so Update does not repeat it.
		/// </summary>
		public void SetDirty(bool instantRebuild = false)
		{
			_dirty = true;
			if (instantRebuild)
			{
				Rebuild();
			}
		}

		private void Rebuild()
		{
			// Cleared first, so an early return on missing settings or empty bounds is not retried
			// every frame; a new SetDirty is needed.
			_dirty = false;
			if (_background == null)
			{
				return;
			}

			LocationBounds bounds = DataHelper.GetLocationBounds();
			if (bounds == LocationBounds.EMPTY)
			{
				return;
			}

			// For example, maxX 9 puts the back wall at world x = 20, keeping its y and z.
			_background._backWall.transform.position = new Vector3((bounds.maxX + 1) * 2,
				_background._backWall.transform.position.y,
				_background._backWall.transform.position.z);

			// For example, maxX 9 gives 4.5 + 0.5 = 5.0, used as both the x scale and the texture
			// repeat, so the repeat grows with the width.
			float widthInMaterial = bounds.maxX / 2.0f;
			widthInMaterial += 0.5f;
			_background._bottomTile.transform.localScale = new Vector3(widthInMaterial, 1.0f, 1.0f);
			foreach (var mat in _background._bottomTile.materials)
			{
				mat.mainTextureScale = new Vector2(widthInMaterial, 1.0f);
			}

			RebuildTiles();
			RebuildWalls();
			// Must run before RebuildRoof, which places the helipad relative to the top wall's new
			// position.
			RebuildTopWall();
			RebuildRoof();
			RebuildWindows();

			// Runs after the back wall has moved, because the loader reads its local position.
			UpdateBackground();
			UpdateWeather();
		}

		private void UpdateBackground()
		{
			CustomizeBackgroundLoader customizeBackgroundLoader = _background.gameObject.GetComponent<CustomizeBackgroundLoader>();
			if (customizeBackgroundLoader != null)
			{
				customizeBackgroundLoader.UpdateBackgroundPostition(_background._backWall.transform.localPosition);
			}
		}

		private void UpdateWeather()
		{
			CustomizeWeatherLoader weather = _background.gameObject.GetComponent<CustomizeWeatherLoader>();
			if (weather != null)
			{
				weather.UpdateMaterialMask();
			}
		}

		private void RebuildWindows()
		{
			CustomizeWindowsLoader customizeWindowsLoader =
				GetSettings().GetComponent<CustomizeWindowsLoader>();

			if (customizeWindowsLoader != null)
				customizeWindowsLoader.TryRebuild();
		}

		/// <summary>
		/// Includes only the wall and roof tiles made by the latest rebuild. Roots without a
		/// CustomizableWindowContainer add nothing.
		/// </summary>
		public IList<CustomizableWindowContainer.CustomizableWindowRenderer> GetWindows()
		{
			List<CustomizableWindowContainer.CustomizableWindowRenderer> collection = new List<CustomizableWindowContainer.CustomizableWindowRenderer>();

			AddWindowsFromRoot(_background._front, collection);
			AddWindowsFromRoot(_background._topWall, collection);
			AddWindowsFromRoot(_background._backWallTop, collection);
			AddWindowsFromRoot(_background._backWallBottom, collection);

			foreach (var root in _background._verticalWallTiles)
			{
				AddWindowsFromRoot(root, collection);
			}

			foreach (var root in _background._verticalBackWallTiles)
			{
				AddWindowsFromRoot(root, collection);
			}

			foreach (var root in _background._curRoofTiles)
			{
				AddWindowsFromRoot(root, collection);
			}

			return collection;
		}

		private void AddWindowsFromRoot(GameObject root, List<CustomizableWindowContainer.CustomizableWindowRenderer> collection)
		{
			CustomizableWindowContainer windows = root.GetComponent<CustomizableWindowContainer>();
			if (windows != null)
			{
				collection.AddRange(windows.windows);
			}
		}

		/// <summary>
		/// Rows go from one below bounds.minY (FloorToInt(-0.5) is -1) up to maxY, and columns go
		/// up to three past maxX. Rows at y &gt;= 0 start at topMinX, and lower rows start at -15.
		/// Cells under a room or outside the location bounds are skipped.
		/// </summary>
		private void RebuildTiles()
		{
			LocationBounds bounds = DataHelper.GetLocationBounds();
			PlaneDrawer.PlaneDrawerQuads quads = _background._bricksDrawer.NewQuads();
			int minY = bounds.minY + Mathf.FloorToInt(LocationVisibility.MinVisibleYAdjust);
			int maxY = bounds.maxY;
			int maxX = bounds.maxX + LocationVisibility.MaxVisibleXAdjust;

			for (int y = minY; y <= maxY; ++y)
			{
				int minX = (y >= 0) ? bounds.topMinX : LocationVisibility.MinVisibleX;

				for (int x = minX; x <= maxX; ++x)
				{
					if (Game.Instance.Location.Rooms.GetInPosition(
						new Vector3(x * DataHelper.COORD_SCALE_X + DataHelper.ROOM_WIDTH_OFFSET,
							y * DataHelper.COORD_SCALE_Y + DataHelper.ROOM_HEIGHT_OFFSET)) != null)
						continue; //do not add under rooms

					var coords = new IntQuad(x, y, 1, 1);
					if (LocationUtils.InLocationBounds(coords))
					{
						quads.AddQuad(new IntQuad(x, y, 1, 1));
					}
				}
			}

			quads.End();
		}

		private void RebuildWalls()
		{
			LocationBounds bounds = DataHelper.GetLocationBounds();
			int upshift = 1;
			// One wall tile per row above the first: maxY 5 gives 4 tiles, and maxY 1 or less
			// gives none.
			int newTiles = Mathf.Max(0, bounds.maxY - upshift);

			ClearWallTiles(_background._verticalWallTiles);
			ClearWallTiles(_background._verticalBackWallTiles);

			// Both lists start empty and each pass adds one tile to each, cycling the prefab
			// arrays by index modulo length, so both end with newTiles entries.
			while (_background._verticalWallTiles.Count < newTiles)
			{
				var prefab = _background._verticalWallTilesPrefabs[
					_background._verticalWallTiles.Count % _background._verticalWallTilesPrefabs.Length];

				AddWallTile(prefab, _background._verticalWallTiles, _background._verticalBackTilesPrefabs.Length);

				prefab = _background._verticalBackTilesPrefabs[
					_background._verticalBackWallTiles.Count % _background._verticalBackTilesPrefabs.Length];

				AddWallTile(prefab, _background._verticalBackWallTiles, _background._verticalBackTilesPrefabs.Length);
			}
		}

		private void ClearWallTiles(List<GameObject> tiles)
		{
			for (int i = 0; i < tiles.Count; i++)
			{
				Destroy(tiles[i]);
			}

			tiles.Clear();
		}

		/// <summary>
		/// Tiles are grouped in blocks of size steps, and every tile in a block gets local y = step
		/// * steps * COORD_SCALE_Y. With steps 3, counts 0 to 2 sit at 0 and counts 3 to 5 at 3 *
		/// COORD_SCALE_Y.
		/// </summary>
		private void AddWallTile(GameObject prefab, List<GameObject> collection, int steps)
		{
			GameObject tile = Instantiate(prefab);
			tile.SetActive(true);
			tile.transform.SetParent(prefab.transform.parent, false);

			int step = Mathf.FloorToInt(collection.Count / (float) steps);
			tile.transform.localPosition = new Vector3(0.0f, step * steps * DataHelper.COORD_SCALE_Y, 0.0f);

			GraphicUtils.CopyLightmapProperties(prefab, tile);

			collection.Add(tile);
		}

		private void RebuildTopWall()
		{
			int upshift = -2;
			_background._topWall.transform.localPosition =
				new Vector3(0.0f, (DataHelper.GetLocationBounds().maxY + upshift) * DataHelper.COORD_SCALE_Y, 0.0f);
		}

		private void RebuildRoof()
		{
			LocationBounds bounds = DataHelper.GetLocationBounds();
			int length = 2;
			int upshift = -2;
			int rightOffset = 3;
			// For example, maxX 10 gives ceil(5 / 2) = 3 tiles. At least one tile is always made,
			// and that tile is then the last one.
			int tilesNum = Mathf.Max(1, Mathf.CeilToInt((bounds.maxX - rightOffset - length) / (float) length));
			foreach (GameObject tile in _background._curRoofTiles)
			{
				Destroy(tile);
			}

			_background._curRoofTiles.Clear();
			while (_background._curRoofTiles.Count < tilesNum)
			{
				int i = _background._curRoofTiles.Count;
				var isLast = (i >= tilesNum - 1);
				// Every tile except the last cycles through _roofTiles; the final one is cloned
				// from _lastRoofTile.
				GameObject prefab = !isLast ? _background._roofTiles[i % _background._roofTiles.Length] : _background._lastRoofTile;
				GameObject tile = Instantiate(prefab);
				tile.SetActive(true);
				tile.transform.SetParent(prefab.transform.parent, false);
				tile.transform.localPosition = new Vector3((!isLast ? i : i) * length * DataHelper.COORD_SCALE_X, (bounds.maxY + upshift) * DataHelper.COORD_SCALE_Y, 0.0f);

				if (isLast)
				{
					// Even maxX, and negative odd maxX where % gives -1, selects the corrected
					// mesh; positive odd maxX keeps the default.
					tile.GetComponent<MeshFilter>().mesh =
							(bounds.maxX % 2) != 1
							? GetSettings()._lastRoofMeshCorrected
							: GetSettings()._lastRoofMeshDefault;
				}

				GraphicUtils.CopyLightmapProperties(prefab, tile);

				_background._curRoofTiles.Add(tile);
			}

			Vector3 localPosition = _background._helipad.transform.localPosition;
			// (tilesNum - 1) / 2 is integer division, so 3 and 4 tiles both put the helipad at x =
			// -15.5, and 5 tiles gives -17.5.
			localPosition.x = -13.5f - (tilesNum - 1) / 2 * length;
			localPosition.y = _background._topWall.transform.localPosition.y + 20.35f;
			_background._helipad.transform.localPosition = localPosition;
			_background._backWallTop.transform.position = new Vector3(_background._backWallTop.transform.position.x, -8.0f + bounds.maxY * DataHelper.COORD_SCALE_Y, _background._backWallTop.transform.position.z);
		}

		private static class LocationVisibility
		{
			public const int MinVisibleX = -15;
			public const int MaxVisibleXAdjust = 3;
			public const float MinVisibleYAdjust = -0.5f;
		}
	}
}
