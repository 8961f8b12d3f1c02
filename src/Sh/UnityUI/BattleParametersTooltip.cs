/*
 * Builds the text of a tooltip showing a weapon's damage range and type, a localized attack-speed
 * rating and an optional magic power bonus. Init fills the fields, and the static helpers turn the
 * raw values into localized, highlight-coloured strings.
 */
using System;
using Sh.Settings;
using Sh.Storage;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class BattleParametersTooltip : BaseTooltip
	{
		[SerializeField] private Text _damage;
		[SerializeField] private Text _attackSpeed;
		[SerializeField] private GameObject _magicBonusItem;
		[SerializeField] private Text _magicBonusText;

		public void Init(IntRange damage, DamageType type, float speed, int magicBonus)
		{
			_damage.text = GetDamageText(damage, type);
			_attackSpeed.text = Localization.Get("LID.Parameters.AttackSpeed") + " " + string.Format("<color={0}>{1}</color>", Palette.HexString(Palette.Text.Highlited), GetSpeedText(speed));
			// The bonus row is shown only for a positive bonus, and its text is only rewritten
			// then; for zero or less the old text stays but is hidden.
			_magicBonusItem.SetActive(magicBonus > 0);
			if (magicBonus > 0)
			{
				_magicBonusText.text = Localization.Get("LID.ItemsInfo.MagicPowerBonus", string.Format("<color={0}>+{1}</color>", Palette.HexString(Palette.Text.Highlited), magicBonus));
			}
		}

		private static string GetDamageText(IntRange damage, DamageType type)
		{
			string damageString = string.Empty;

			switch (type)
			{
				// UNKNOWN_DAMAGE keeps an empty label, so the result starts with ": ". Any value
				// outside the three listed types throws.
				case DamageType.UNKNOWN_DAMAGE:
					break;

				case DamageType.PHYSICAL:
					damageString = Localization.Get("LID.Parameter.PhysicalDamage");
					break;

				case DamageType.MAGICAL:
					damageString = Localization.Get("LID.Parameter.MagicalDamage");
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}

			// For PHYSICAL with a range of 5..9 the result is the localized label, then ": ", then
			// "5-9" (each bound formatted by FormatInt) wrapped in the highlight colour tag.
			damageString += ": " + string.Format(
					"<color={0}>{1}</color>",
					Palette.HexString(Palette.Text.Highlited),
					StringUtils.FormatInt(damage.Min) + "-" + StringUtils.FormatInt(damage.Max));

			return damageString;
		}

		private static object GetSpeedText(float speed)
		{
			string result = string.Empty;

			// Lower values rate as faster. For example, 0.8 fails the first check, passes the
			// second, and gives "LID.AS.Normal"; exactly 1.5 still counts as Slow.
			if (speed <= 0.5f)
			{
				result = "LID.AS.Fast";
			}
			else if (speed <= 1)
			{
				result = "LID.AS.Normal";
			}
			else if (speed <= 1.5f)
			{
				result = "LID.AS.Slow";
			}
			else // > 1.5f
			{
				result = "LID.AS.VerySlow";
			}

			return Localization.Get(result);
		}
	}
}
