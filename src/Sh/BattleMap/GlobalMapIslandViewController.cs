/*
 * Switches the island between its default and festival objects: festival objects take the flag,
 * and default objects take its negation.
 */
using UnityEngine;

namespace Sh.BattleMap
{
	public class GlobalMapIslandViewController : MonoBehaviour
	{
		public GameObject[] defaultIslandObjects;
		public GameObject[] festivalIslandObjects;

		public void SetFestivalIslandActive(bool hasFestival)
		{
			foreach (GameObject festival in festivalIslandObjects)
			{
				festival.SetActive(hasFestival);
			}
			foreach (GameObject defaultIsland in defaultIslandObjects)
			{
				defaultIsland.SetActive(!hasFestival);
			}
		}
	}
}
