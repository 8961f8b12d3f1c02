/*
 * Singleton that builds placeholder room objects. It clones the location settings' dummy prefab
 * for a width in cells, copies lightmap settings from the prefab's first child renderer, then
 * activates and names the clone; with no game it returns an empty object.
 */
using Sh;
using Sh.Rooms;
using Sh.Rooms.HelpingComponents;
using Sh.Settings;
using Sh.Utils.Log;
using Spine;
using UnityEngine;

namespace Sh
{
	internal class RoomLoadingDummies
	{
		private static RoomLoadingDummies instance;

		private RoomLoadingDummies()
		{
		}

		public static RoomLoadingDummies getInstance()
		{
			if (instance == null)
			{
				instance = new RoomLoadingDummies();
			}
			return instance;
		}

		public GameObject CreateDummy(int cellsWidth)
		{
			if (Game.Instance == null)
			{
				Sh.Utils.Log.Logger.Error("CreateDummy no game " + cellsWidth);
				return new GameObject("roomDummy_fake");
			}
			GameObject roomDummyPrefab = Game.Instance.GetLocationView().GetSettings().GetRoomDummyPrefab(cellsWidth);
			GameObject gameObject = UnityEngine.Object.Instantiate(roomDummyPrefab);
			// Lightmap index and scale-offset are copied explicitly from the prefab's renderer
			// onto the clone's.
			gameObject.GetComponentInChildren<Renderer>().lightmapIndex = roomDummyPrefab.GetComponentInChildren<Renderer>().lightmapIndex;
			gameObject.GetComponentInChildren<Renderer>().lightmapScaleOffset = roomDummyPrefab.GetComponentInChildren<Renderer>().lightmapScaleOffset;
			gameObject.SetActive(true);
			gameObject.name = "RoomDummy_" + cellsWidth;
			return gameObject;
		}
	}
}
