/*
 * Holds the scene references, prefabs and meshes for the castle shell. LocationView reads and
 * repositions the public objects and keeps the live wall and roof clones in the hidden lists. The
 * class also serves customization camera framing per category, room dummy prefabs by cell size,
 * and the flag mesh filters and flag settings.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Location;
using UnityEngine;

namespace Sh
{
	public class LocationViewSettings : MonoBehaviour, ICustomizeFlagRendererProvider
	{
		[SerializeField] private MeshFilter[] _staticFlags;
		[SerializeField] private MeshFilter[] _wavingFlags;
		[SerializeField] private GameObject _roomDummy_1;
		[SerializeField] private GameObject _roomDummy_3;
		[SerializeField] private GameObject _roomDummy_6;
		[SerializeField] private GameObject _roomDummy_9;
		[SerializeField] private CustomizeUiCameraSettings[] _customizeUiSettings;

		/// <summary>
		/// Templates only: Start deactivates them, and wall clones pick a prefab by tile count
		/// modulo array length.
		/// </summary>
		public GameObject[] _verticalWallTilesPrefabs;
		/// <summary>
		/// Its length also sets how many wall tiles share one height step in AddWallTile.
		/// </summary>
		public GameObject[] _verticalBackTilesPrefabs;
		public GameObject _helipad;

		public GameObject _front;
		/// <summary>
		/// The roof and helipad heights are read from its y, and three camera categories are offset
		/// from its position.
		/// </summary>
		public GameObject _topWall;
		public GameObject _backWall;
		public GameObject _backWallTop;
		public GameObject _backWallBottom;
		public GameObject[] _roofTiles;
		/// <summary>
		/// Start reparents it under the first roof tile's parent, so _roofTiles needs at least one
		/// entry.
		/// </summary>
		public GameObject _lastRoofTile;
		/// <summary>
		/// Used for the last roof tile when maxX is odd; _lastRoofMeshCorrected is used when it is
		/// even.
		/// </summary>
		public Mesh _lastRoofMeshDefault;
		public Mesh _lastRoofMeshCorrected;
		/// <summary>
		/// Gets a collider in Start; its quads are redrawn on every rebuild, skipping cells under
		/// rooms.
		/// </summary>
		public PlaneDrawer _bricksDrawer;

		/// <summary>
		/// Live clones, destroyed and recreated on each rebuild; GetWindows also collects windows
		/// from these lists.
		/// </summary>
		[HideInInspector] public List<GameObject> _verticalWallTiles = new List<GameObject>();

		[HideInInspector] public List<GameObject> _verticalBackWallTiles = new List<GameObject>();

		[HideInInspector] public List<GameObject> _curRoofTiles = new List<GameObject>();

		/// <summary>
		/// Its x scale and texture tiling get the same width, so bricks keep their size.
		/// </summary>
		public Renderer _bottomTile;

		public Material _roofMaterial;
		public Material _wallsMaterial;
		public Material _windowMaterial;

		public WindowMeshes[] _windowMeshes;

		private CustomizeFlagSettings _customizeFlagSettings;

		/// <summary>
		/// Dummy prefabs exist for cell sizes 1, 3, 6 and 9; any other size logs an error and uses
		/// the size-1 prefab.
		/// </summary>
		public GameObject GetRoomDummyPrefab(int roomCellSize)
		{
			if (roomCellSize == 1)
			{
				return _roomDummy_1;
			}

			if (roomCellSize == 3)
			{
				return _roomDummy_3;
			}

			if (roomCellSize == 6)
			{
				return _roomDummy_6;
			}

			if (roomCellSize == 9)
			{
				return _roomDummy_9;
			}

			Sh.Utils.Log.Logger.Error("GetRoomDummyPrefab no prefab for " + roomCellSize);
			return _roomDummy_1;
		}

		public Vector3 GetCameraPosition(CustomizeCastleType categoryId)
		{
			// First throws when no camera settings match the category, so each category used needs
			// an entry.
			Vector3 position = _customizeUiSettings.First(t => t.Category == categoryId).CameraPosition;
			// These categories frame parts that move with castle height, so their offset is
			// relative to the top wall.
			if (categoryId == CustomizeCastleType.CUSTOMIZE_WINDOWS ||
			    categoryId == CustomizeCastleType.CUSTOMIZE_ROOFTOP ||
			    categoryId == CustomizeCastleType.CUSTOMIZE_WALLS)
			{
				return _topWall.transform.position + position;
			}

			return position;
		}

		public float GetCameraZoom(CustomizeCastleType categoryId)
		{
			return _customizeUiSettings.First(t => t.Category == categoryId).CameraZoomFactor;
		}

		public CustomizeFlagSettings GetCustomizeFlagSettings()
		{
			// Loaded on first request and cached for the component's lifetime.
			return _customizeFlagSettings ?? (_customizeFlagSettings = CustomizeFlagSettings.Load());
		}

		public IEnumerable<MeshFilter> GetStaticFlags()
		{
			return _staticFlags;
		}

		public IEnumerable<MeshFilter> GetWavingFlags()
		{
			return _wavingFlags;
		}

		[System.Serializable]
		public struct CustomizeUiCameraSettings
		{
			public CustomizeCastleType Category;
			public Vector3 CameraPosition;
			public float CameraZoomFactor;
		}

		[System.Serializable]
		public struct FlagMeshes
		{
			public string name;
			public Mesh meshStatic;
			public Mesh meshWaving;
		}

		[System.Serializable]
		public struct WindowMeshes
		{
			public string name;
			public Mesh meshWide;
			public Mesh meshNarrow;
		}
	}
}
