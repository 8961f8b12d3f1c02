/*
 * Turns a battle modifier into localized text. The two multiplier types format their description
 * with the percentage change, and the other listed types use their description unchanged. Any
 * unlisted type throws ArgumentOutOfRangeException.
 */
using System;
using Sh.Settings;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Clans.ClanWars.Restrictions
{
	public static class BattleModifiersLocalization
	{
		public static string GetLocalization(BattleModifier modifier)
		{
			switch (modifier.Type)
			{
				case BattleModifier.Types.BattleModifierType.DAMAGE_MULTIPLIER:
					return LidForDamageMultiplier(modifier);
				case BattleModifier.Types.BattleModifierType.DISABLE_CORPSE_TELEPORTATION:
				case BattleModifier.Types.BattleModifierType.CONSECUTIVE_WINS_DEBUFF:
				case BattleModifier.Types.BattleModifierType.OVERRIDE_BATTLE_TIME:
                case BattleModifier.Types.BattleModifierType.DISABLE_ABILITIES:
					return Localization.Get(modifier.Description);
				case BattleModifier.Types.BattleModifierType.MAX_HEALTH_MULTIPLIER:
					return LidForMaxHealthMultiplier(modifier);
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// The multiplier becomes a whole-percent distance from 1: 1.25 gives |125 - 100| = 25 and
		/// 0.8 gives 20. A zero value is logged as a warning and still yields 100.
		/// </summary>
		private static string LidForMaxHealthMultiplier(BattleModifier modifier)
		{
			var modifierDetail = modifier.GetExtension<MaxHealthMultiplierModifier>(MaxHealthMultiplierModifier.Ext);
			if (Math.Abs(modifierDetail.Value) < Single.Epsilon)
				Logger.Warning("maxhp battle modifier value is 0!");
			var value = modifierDetail.Value;
			var calculatedValue = Mathf.Abs(Mathf.RoundToInt(value * 100.0f - 100));
			return Localization.Get(modifier.Description, calculatedValue);
		}

		/// <summary>
		/// Uses the same percentage formula as LidForMaxHealthMultiplier, read from the damage
		/// multiplier extension.
		/// </summary>
		private static string LidForDamageMultiplier(BattleModifier modifier)
		{
			var modifierDetail = modifier.GetExtension<DamageMultiplierModifier>(DamageMultiplierModifier.Ext);
			if (Math.Abs(modifierDetail.Value) < Single.Epsilon)
				Logger.Warning("damage battle modifier value is 0!");
			var value = modifierDetail.Value;
			var calculatedValue = Mathf.Abs(Mathf.RoundToInt(value * 100.0f - 100));
			return Localization.Get(modifier.Description, calculatedValue);
		}
	}
}
