/*
 * Empty MonoBehaviour with no fields or logic.
 */
using UnityEngine;

namespace Sh.UnityUI.LocationObjectsElements
{
	public class RoomNotEnoughEnergyGraphicsHolder : MonoBehaviour
	{

	}
}
