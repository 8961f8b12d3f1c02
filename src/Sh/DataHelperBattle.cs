/*
 * Works out how long a battle may last from the battle settings message read from its section of
 * the shared data reader. An override modifier on the battle takes precedence. Otherwise the
 * duration comes from the per-type table, falling back to the default duration when the type is
 * absent, and clan battles multiply that duration by the larger squad count of the two sides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;


namespace Sh
{
	public class DataHelperBattle : IDataHelperElement
	{
		public DataHelperBattle()
		{
			_battleSettings = MessagesReaderFactory.CreateForMessage< BattleSettings >( BattleSettings.DefaultInstance, 130U );
		}

		public void SetDataReader(LazyCodedInputStreamReader reader)
		{
			_battleSettings.SetDataReader( reader );
		}

		public void Clear()
		{
			_battleSettings.Clear();
		}


		public float GetBattleTimeout(BattleInitialState battle)
		{
			BattleModifier battleModifier = battle.ModifiersList.FirstOrDefault( ( BattleModifier m ) => m.Type == BattleModifier.Types.BattleModifierType.OVERRIDE_BATTLE_TIME );

			if ( battleModifier != null )
			{
				return battleModifier.GetExtension( OverrideBattleTimeModifier.Ext ).BattleTime;
			}

			Sh.Settings.BattleType battleType = battle.BattleType;
			if ( battleType != Sh.Settings.BattleType.CLAN_BATTLE_TYPE )
			{
				return GetBattleDurationForType( battle.BattleType );
			}
			
			// Squads are counted as distinct wave numbers among objects that have a unit. Example:
			// attackers in waves 1 and 2 and defenders in waves 1–3 give 3 times the clan battle
			// duration; if neither side has units, the timeout is 0.
			int num = Math.Max( GetSquadsCount( battle.ObjectsList, ServerInteraction.BattleObject.Types.Side.ATTACKER ), GetSquadsCount( battle.ObjectsList, ServerInteraction.BattleObject.Types.Side.DEFENDER ) );
			return num * GetBattleDurationForType( battle.BattleType );
		}

		private float GetBattleDurationForType(Sh.Settings.BattleType type)
		{
			BattleDuration battleDuration = _battleSettings.GetMessage().BattleDurationsList.FirstOrDefault( (BattleDuration bd) => bd.BattleType == type);
			if ( battleDuration == null )
			{
				return _battleSettings.GetMessage().DefaultBattleDuration;
			}
			return battleDuration.Duration;
		}

		private static int GetSquadsCount(IEnumerable< BattleObject > objects, ServerInteraction.BattleObject.Types.Side side)
		{
			return ( from o in objects where o.Side == side && o.HasUnit select o.WaveNum ).Distinct().Count();
		}

		private readonly IMessageWrapper< BattleSettings > _battleSettings;
	}
}
