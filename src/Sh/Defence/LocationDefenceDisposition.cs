/*
 * Maps defence type ids to the scene transforms where defence objects of that type are placed.
 */
using System.Linq;
using UnityEngine;

namespace Sh.Defence
{
	public class LocationDefenceDisposition : MonoBehaviour
	{
		[System.Serializable]
		public struct DefenceTypeIdToPosition
		{
			public int Id;
			public Transform Transform;
		}

		[SerializeField]
		private DefenceTypeIdToPosition[] _defenceTypePositions;

		public Transform GetDefenceTypePosition(int defenceTypeId)
		{
			// When no entry matches, FirstOrDefault returns a default struct, so the result is a
			// null Transform.
			return _defenceTypePositions.FirstOrDefault(position => position.Id == defenceTypeId).Transform;
		}
	}
}
