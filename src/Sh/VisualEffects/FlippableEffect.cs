/*
 * Mirrors an object horizontally by setting its local scale to (-1, 1, 1), or back to one; it
 * saves no data.
 */
using UnityEngine;

namespace Sh.VisualEffects {
	public class FlippableEffect : MonoBehaviour, ISerializableVisualComponent {
		public void Flip(bool flip) {
			gameObject.transform.localScale = flip ? new Vector3(-1, 1, 1) : Vector3.one;
		}

		public void Deserialize(System.IO.BinaryReader reader) {
		}

		public void Serialize(System.IO.BinaryWriter writer) {
		}
	}
}
