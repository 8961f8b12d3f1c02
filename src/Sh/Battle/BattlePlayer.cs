/*
 * Represents a battle participant without a body, holding abilities keyed by ability id and one
 * anchor point where its effects appear. The anchor starts in zone 0 and is recomputed on
 * ChangeZone, and AddEffect positions every effect at it. The effects collection is created on
 * first request.
 */
using System.Collections.Generic;
using Sh.Battle.Visualizers;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;
using Sh.VisualEffects;
using UnityEngine;
using Log = Sh.Utils.Log;

namespace Sh.Battle {
	public class BattlePlayer : IVisualizedBattleObject, IVisualizerTarget {

		readonly int _id;
		readonly Dictionary<int, BattleUnitAbility> _abilities = new Dictionary<int, BattleUnitAbility>();
		readonly Transform _effectsParent;

		Vector3 _physicalPosition;
		EffectsByIdCollection _effectsCollection;

		public BattlePlayer(int id, IEnumerable<BattleObject.Types.ObjectAbility> abilities, bool isDefender, Transform effectsParent) {
			_id = id;
			IsDefender = isDefender;
			foreach(BattleObject.Types.ObjectAbility abilityEntry in abilities) {
				// Dictionary.Add throws if two entries share an ability id.
				_abilities.Add(abilityEntry.Id, new BattleUnitAbility(abilityEntry.Ability, abilityEntry.SourceType));
			}
			_effectsParent = effectsParent;
			_physicalPosition = CalculatePhysicalPosition(0);
		}

		//================================
		// IVisualizedBattleObject
		//================================

		public int Id {
			get {
				return _id;
			}
		}

		public bool IsDefender {
			get; private set;
		}

		public BattleUnitAbility GetAbility(int id) {
			if(!_abilities.ContainsKey(id)) {
				Log.Logger.Error("no ability with id "+id+" for battle defence with Id "+_id);
				// An unknown id is logged and yields a new default ability, which is not stored,
				// instead of null.
				return new BattleUnitAbility(AbilityEntry.DefaultInstance, BattleObject.Types.AbilitySourceType.PRIMARY);
			}
			return _abilities[id];
		}

		public ProjectileEmitter CreateProjectileEmitter(Ability ability) {
			Log.Logger.Error("BattlePlayer.CreateProjectileEmitter makes no sense");
			// There is no source point to fire from, so the emitter is placed at the origin aiming
			// at the origin.
			return new ProjectileEmitter(Vector3.zero, new ProjectileTargetPoint(Vector3.zero));
		}

		public void VisualizeAbility(BattleUnitAbility ability, IVisualizerTarget target, SpawnVisualizer subVisualizers ) {
			// Both the sound and the effect are optional; the effect is shown on the target, not
			// on this player.
			string sound = ability.GetRandomStartSound();
			if(!string.IsNullOrEmpty(sound)) {
				Main.Instance.Audio.PlaySound(sound, 1f);
			}
			if(!string.IsNullOrEmpty(ability.Ability.EffectPrefab)) {
				View.BattleFxHelper.ShowEffectOnTarget( target, ability.Ability.EffectPrefab, false );
			}
		}

		public Vector3 GetPhysicalPosition() {
			return _physicalPosition;
		}

		public void AddEffect( IVisualEffect effect, bool attachToTransform ) {
			if(attachToTransform) {
				effect.SetParent(_effectsParent);
			}
			// The effect is positioned at the anchor even when it is not attached to the effects
			// parent.
			effect.PositionToTarget(new ProjectileTargetPoint(_physicalPosition));
		}

		public EffectsByIdCollection GetEffectsCollection() {
			return _effectsCollection ?? (_effectsCollection = new EffectsByIdCollection());
		}

		public void ChangeZone(int zoneNum) {
			_physicalPosition = CalculatePhysicalPosition(zoneNum);
		}

		Vector3 CalculatePhysicalPosition(int zoneNum) {
			const float zoneWidth = 18f;
			const float widgetsWidth = 2f;

			// Zones are 18 wide with a 2-wide gap between them; zone 0 gives centre x 9, and zone
			// 2 gives 20*2+9 = 49, at logical y 0.
			float zoneCenterX =  (zoneWidth + widgetsWidth)*zoneNum + zoneWidth/2;
			return CoordinatesConverter.LogicToPhysical(zoneCenterX, 0f);
		}
	}
}
