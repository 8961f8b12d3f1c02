/*
 * Spins its single child every frame by rotationPerSecond degrees per second, scaled by the frame
 * time. The rate is saved as three doubles in x, y, z order, and Deserialize reads them back in
 * that order.
 */
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.VisualEffects {
	class RotateComponent : MonoBehaviour, ISerializableVisualComponent {
		[SerializeField]
		Vector3 rotationPerSecond;

		private Transform cachedTransform;

		public void Deserialize(System.IO.BinaryReader reader) {
			rotationPerSecond = new Vector3();
			rotationPerSecond.x = (float)reader.ReadDouble();
			rotationPerSecond.y = (float)reader.ReadDouble();
			rotationPerSecond.z = (float)reader.ReadDouble();
		}

		public void Serialize(System.IO.BinaryWriter writer) {
			writer.Write((double)rotationPerSecond.x);
			writer.Write((double)rotationPerSecond.y);
			writer.Write((double)rotationPerSecond.z);
		}

		private void Awake() {
			// With no children or with more than one, it logs an error and rotates its own
			// transform instead.
			if (transform.childCount != 1) {
				Logger.Error("RotateComponent wrong child count");
				cachedTransform = transform;
				return;
			}

			cachedTransform = transform.GetChild(0).transform;
		}

		private void Update() {
			cachedTransform.Rotate(rotationPerSecond * Time.deltaTime);
		}
	}
}
