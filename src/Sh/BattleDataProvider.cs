/*
 * Gathers the battle-related data helpers behind one provider and owns three settings tables of
 * its own: mobs, summons and summoned-mob settings, each keyed by id and bound to its own section
 * number of the shared reader. SetDataReader and Clear both mark the combined mob list as not
 * loaded, so it is rebuilt from the current tables on its next use. Mob lookups try the mob table
 * first and fall back to the summons table, while the summoned-mob lookup logs when an id is
 * missing.
 */
using System.Collections.Generic;
using System;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;
using SummonedMobSettings = Sh.Settings.SummonedMobSettings;
using Type = Sh.ServerInteraction.BattleObject.Types.Type;
using Sh.Data;


namespace Sh
{
	public class BattleDataProvider : IBattleDataProvider, IDataHelperElement
	{
		public BattleDataProvider(DataHelperBattle battleData, DataHelperAbility abilityData, DataHelperDefence defenceData, DataHelperEquipment equipmentData, DataHelperStat statData, DataHelperGemstones gemstonesData, DataHelperRunes runesData)
		{
			// The numeric arguments select which section of the data stream each dictionary reads;
			// the two MobSettings tables share a message type but come from different sections.
			_mobs = MessagesReaderFactory.CreateForRepeatedWithId< MobSettings >( MobSettings.DefaultInstance, 162U );
			_summons = MessagesReaderFactory.CreateForRepeatedWithId< MobSettings >( MobSettings.DefaultInstance, 882U );
			_summonedMobs = MessagesReaderFactory.CreateForRepeatedWithId< Sh.Settings.SummonedMobSettings >( Sh.Settings.SummonedMobSettings.DefaultInstance, 682U );
			_battleData = battleData;
			_abilityData = abilityData;
			_defenceData = defenceData;
			_equipmentData = equipmentData;
			_statData = statData;
			_gemstonesData = gemstonesData;
			_runesData = runesData;
		}

		public void SetDataReader(LazyCodedInputStreamReader reader)
		{
			_mobs.SetDataReader( reader );
			_summons.SetDataReader( reader );
			_summonedMobs.SetDataReader( reader );
			// Marks the combined list built from the previous reader as not loaded, so
			// GetMobSettingsList rebuilds it instead of returning entries from earlier data.
			_mobSettingsListLoaded = false;
		}

		public void Clear()
		{
			_mobs.Clear();
			_summons.Clear();
			_summonedMobs.Clear();
			_mobSettingsListLoaded = false;
		}

		private void PreloadData()
		{
			if ( _mobSettingsListLoaded )
			{
				return;
			}
			// Builds the list once, mobs first and then summons; an id present in both tables
			// therefore appears twice in the result.
			List< MobSettings > list = new List< MobSettings >( _mobs.GetValues() );
			list.AddRange( _summons.GetValues() );
			_mobSettingsList = list;
			_mobSettingsListLoaded = true;
		}

		public IList< MobSettings > GetMobSettingsList()
		{
			PreloadData();
			return _mobSettingsList;
		}

		public SummonedMobSettings GetSummonedMobSettings(int id)
		{
			SummonedMobSettings result;
			// On a miss, a warning carrying the id and a second error without it are both logged,
			// and the method still returns result instead of throwing.
			if ( !_summonedMobs.TryGetValue( id, out result ) )
			{
				BattleEmulation.PortableLog.Warning( "Datahelper.GetSummonedMobSettings no mob with id " + id );
				BattleEmulation.PortableLog.Error( "Datahelper.GetSummonedMobSettings no mob" );
			}
			return result;
		}

		public MobSettings GetMobSettings(int id)
		{
			MobSettings result;
			// Short-circuiting means summons are searched only when the mob table has no entry, so
			// a mob wins over a summon with the same id; an id in neither table gives null.
			if ( !_mobs.TryGetValue( id, out result ) && !_summons.TryGetValue( id, out result ) )
			{
				return null;
			}
			return result;
		}

		public DataHelperGemstones GemstonesData
		{
			get
			{
				return _gemstonesData;
			}
		}

		public DataHelperAbility AbilityData
		{
			get
			{
				return _abilityData;
			}
		}

		public DataHelperDefence Defence
		{
			get
			{
				return _defenceData;
			}
		}

		public DataHelperEquipment EquipmentData
		{
			get
			{
				return _equipmentData;
			}
		}

		public DataHelperStat StatData
		{
			get
			{
				return _statData;
			}
		}

		public DataHelperBattle BattleData
		{
			get
			{
				return _battleData;
			}
		}

		public DataHelperRunes RunesData
		{
			get
			{
				return _runesData;
			}
		}

		private DataHelperBattle _battleData;
		private DataHelperAbility _abilityData;

		private DataHelperDefence _defenceData;

		private DataHelperEquipment _equipmentData;

		private DataHelperStat _statData;

		private DataHelperGemstones _gemstonesData;

		private DataHelperRunes _runesData;

		private readonly IMessagesDictionary< MobSettings > _mobs;

		private readonly IMessagesDictionary< MobSettings > _summons;

		private readonly IMessagesDictionary< SummonedMobSettings > _summonedMobs;

		/// <summary>
		/// Combined mobs-plus-summons list, valid only while _mobSettingsListLoaded is true.
		/// </summary>
		private IList< MobSettings > _mobSettingsList;

		private bool _mobSettingsListLoaded;
	}
}
