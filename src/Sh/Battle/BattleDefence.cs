/*
 * Links a defence placed on the location to its battle id and to its abilities, keyed by ability
 * id from the battle object data. Visualizing an ability plays the defence's attack animation, one
 * random start sound if one exists, and the ability's effect prefab on the target. Projectile
 * emitters come from the placed defence object.
 */
using System.Collections.Generic;
using Sh.Battle.Visualizers;
using Sh.Battle.View;
using Sh.Defence;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils;
using Sh.VisualEffects;
using Ability = Sh.Settings.Ability;
using Log = Sh.Utils.Log;

namespace Sh.Battle
{
	public class BattleDefence : IVisualizedBattleObject
	{
		private readonly int _id;
		private readonly ILocationDefenceObject _defenceObject;
		private readonly Dictionary<int, BattleUnitAbility> _abilities = new Dictionary<int, BattleUnitAbility>();

		public BattleDefence(BattleObject battleObjectData, ILocationDefenceObject defenceObject)
		{
			_id = battleObjectData.Id;
			_defenceObject = defenceObject;
			
			foreach (BattleObject.Types.ObjectAbility objectAbilityInfo in battleObjectData.AbilitiesList)
			{
				// Dictionary.Add throws if the battle data lists the same ability id twice.
				_abilities.Add(objectAbilityInfo.Id, new BattleUnitAbility(objectAbilityInfo.Ability, objectAbilityInfo.SourceType, null));
			}
		}

		public BattleUnitAbility GetAbility(int id)
		{
			// An unknown id logs an error and returns a new ability built from the default entry
			// instead of null. That ability is not stored, so each miss creates another one.
			if (!_abilities.ContainsKey(id))
			{
				Log.Logger.Error("no ability with id " + id + " for battle defence with Id " + _id);
				return new BattleUnitAbility(AbilityEntry.DefaultInstance, BattleObject.Types.AbilitySourceType.PRIMARY, null);
			}
			return _abilities[id];
		}

		public ProjectileEmitter CreateProjectileEmitter(Ability ability)
		{
			return _defenceObject.CreateProjectileEmitter(ability);
		}

		public bool IsDefender
		{
			// Every battle defence counts as a defender.
			get { return true; }
		}

		public void VisualizeAbility(BattleUnitAbility ability, IVisualizerTarget target, SpawnVisualizer subVisualizers)
		{
			_defenceObject.PlayAttackAnimation();
			
			string sound = ability.GetRandomStartSound();
			if (!string.IsNullOrEmpty(sound))
			{
				Main.Instance.Audio.PlaySound(sound, 1.0f);
			}

			if (!string.IsNullOrEmpty(ability.Ability.EffectPrefab))
			{
				BattleFxHelper.ShowEffectOnTarget(target, ability.Ability.EffectPrefab, false);
			}
		}

		public void StopSounds()
		{
			_defenceObject.StopSounds();
		}
	}
}
