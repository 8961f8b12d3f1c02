/*
 * Gives access to ability definitions read as an id-keyed table from its section of the shared
 * data reader, and derives attack values from them. Parameter lists, such as those of equipment,
 * refer to abilities through ABILITY_PARAMETER entries. FindAbility walks those entries, resolves
 * each one through GetAbilityById and hands the first whose ability type passes a filter to a
 * getter, which returns either the ability definition or the entry itself.
 */
using System.Collections.Generic;
using Sh.Data;
using Sh.Settings;
using Sh.Utils.Log;
using Type = Sh.Settings.Ability.Types.Type;


namespace Sh
{
	public class DataHelperAbility : IDataHelperAbility, IDataHelperElement
	{
		public DataHelperAbility()
		{
			_abilities = MessagesReaderFactory.CreateForRepeatedWithId< Ability >( Ability.DefaultInstance, 258U );
		}

		public void SetDataReader(LazyCodedInputStreamReader reader)
		{
			_abilities.SetDataReader( reader );
		}

		public void Clear()
		{
			_abilities.Clear();
		}

		public void PreloadRange(List< int > ids)
		{
			_abilities.PreloadRange( ids );
		}

		public IList< Ability > GetAbilitiesList()
		{
			return _abilities.GetValues();
		}

		public Ability GetAbilityById(int id)
		{
			Ability result;
			if ( _abilities.TryGetValue( id, out result ) )
			{
				return result;
			}
			// A missing id logs a warning with the id and an error, then returns null rather than
			// throwing.
			BattleEmulation.PortableLog.Warning( string.Format( "DataHelperAbility.GetAbilityById no ability {0}", id ) );
			BattleEmulation.PortableLog.Error( "DataHelperAbility.GetAbilityById no ability" );
			return null;
		}

		public Ability GetAbilityByEntry(AbilityEntry abilityEntry)
		{
			return GetAbilityById( abilityEntry.AbilityId );
		}

		private T FindAbility< T >(IList< ParameterEntry > parameters, System.Func< Ability.Types.Type, bool > predicate, System.Func< Ability, AbilityEntry, T > getter) where T : class
		{
			foreach ( ParameterEntry obj in parameters )
			{
				if ( obj.Type == ParameterEntry.Types.Type.ABILITY_PARAMETER )
				{
					AbilityParameterEntry extension = obj.GetExtension( AbilityParameterEntry.Ext );
					AbilityEntry abilityEntry = extension.AbilityEntry;

					Ability abilityByEntry = GetAbilityByEntry( abilityEntry );
					if ( predicate( abilityByEntry.Type ) )
					{
						return getter( abilityByEntry, abilityEntry );
					}
				}
			}
			// Reached when no ability parameter matches, including for an empty list, so callers
			// receive null.
			return null as T;
		}


		public DefaultAttackAbilityEntry GetDefaultAttackAbilityEntry(EquipmentEntry equipmentEntry)
		{
			return GetDefaultAttackAbilityEntry( equipmentEntry.ParametersList );
		}

		public DefaultAttackAbilityEntry GetDefaultAttackAbilityEntry(IList< ParameterEntry > parameters)
		{
			AbilityEntry entry = FindAbility( parameters, ( Ability.Types.Type type ) => type == Ability.Types.Type.DEFAULT_ATTACK, ( Ability data, AbilityEntry entry1 ) => entry1 );
			// Returns the DEFAULT_ATTACK entry's extension, or null when the parameters hold no
			// default attack ability.
			return entry == null ? null : entry.GetExtension( DefaultAttackAbilityEntry.Ext );
		}


		public Ability GetDefaultAttackAbility(EquipmentEntry equipmentEntry)
		{
			return GetDefaultAttackAbility( equipmentEntry.ParametersList );
		}


		public Ability GetDefaultAttackAbility(IList< ParameterEntry > parameters)
		{
			return FindAbility( parameters, ( Ability.Types.Type type ) => type == Ability.Types.Type.DEFAULT_ATTACK, ( Ability data, AbilityEntry entry ) => data );
		}

		public float GetDefaultAttackAbilityCriticalMultiplier(DefaultAttackAbility ability, DefaultAttackAbilityEntry abilityEntry)
		{
			// The entry's own multiplier wins when it is set, otherwise the minimum of the
			// ability's range is used, and if neither is set the entry's unset value is returned.
			// Example: with the entry unset and an ability range of 1.5–2.0, the result is 1.5.
			float num = abilityEntry.CriticalMultiplier;
			if ( !abilityEntry.HasCriticalMultiplier && ability.HasCriticalMultiplier )
			{
				num = ability.CriticalMultiplier.ValueRange.Min;
			}
			return num;
		}

		public float GetAttackAbilityPeriod(Ability ability)
		{
			// Prefers a positive cooldown, then a positive duration, and falls back to 1, so the
			// period is never zero or negative. Example: cooldown 0 and duration 2.5 give 2.5;
			// both 0 give 1.
			return ability.HasCooldown && ability.Cooldown > float.Epsilon ? ability.Cooldown : ( ability.Duration > float.Epsilon ? ability.Duration : 1f );
		}

		private readonly IMessagesDictionary< Ability > _abilities;
	}
}
