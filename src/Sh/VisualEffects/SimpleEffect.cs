/*
 * An effect that places itself on a target using three saved settings: placement type,
 * scale-with-target and random offset. It is released two seconds after being stopped.
 */
using UnityEngine;
using Sh.Utils.Log;

namespace Sh.VisualEffects {
	public class SimpleEffect : EffectBase {
		[SerializeField]
		private VisualEffectPlacementType _placementType;
		[SerializeField]
		private bool _scaleWithTarget;
		[SerializeField]
		private bool _randomizePosition;

		/// <summary>
		/// The read order must match Serialize: the placement type as an int, then the two flags.
		/// </summary>
		public override void Deserialize(System.IO.BinaryReader reader) {
			_placementType = (VisualEffectPlacementType)reader.ReadInt32();
			_scaleWithTarget = reader.ReadBoolean();
			_randomizePosition = reader.ReadBoolean();
		}

		public override void Serialize(System.IO.BinaryWriter writer) {
			writer.Write((int)_placementType);
			writer.Write(_scaleWithTarget);
			writer.Write(_randomizePosition);
		}

		protected override float GetDestructionTime() {
			return 2;
		}

		public override void PositionToTarget(IProjectileTarget target) {
			PositionEffectToTarget(transform, target, _placementType, _randomizePosition, _scaleWithTarget);
		}
	}
}
