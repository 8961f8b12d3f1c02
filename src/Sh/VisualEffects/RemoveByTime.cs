/*
 * Destroys its object a set number of seconds after Start. The time is saved as a double, and
 * saving rejects a value of zero or less.
 */
using System;
using UnityEngine;

namespace Sh.VisualEffects {
	public class RemoveByTime : MonoBehaviour, ISerializableVisualComponent {
		[SerializeField]
		private float time;

		public void Deserialize(System.IO.BinaryReader reader) {
			time = (float)reader.ReadDouble();
		}

		public void Serialize(System.IO.BinaryWriter writer) {
			if (time <= 0) {
				throw new Exception("Time should not be 0 or less (" + gameObject.name + ")");
			}

			writer.Write((double)time);
		}

		protected void Start() {
			Destroy(gameObject, time);
		}
	}
}
