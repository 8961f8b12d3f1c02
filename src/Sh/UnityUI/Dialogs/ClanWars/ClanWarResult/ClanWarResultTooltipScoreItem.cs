/*
 * One tooltip row: a localized label chosen by activity type, the value with a "+" prefix, and an
 * icon. Battle and win labels receive the entry count. Place labels receive a fixed place number
 * of 1, 2 or 3. Participation takes no argument, and any other type gets an empty label.
 */
using UnityEngine;
using UnityEngine.UI;
using ClanWarActivityType = Sh.Settings.ClanWarsSettings.Types.ClanWarActivityType;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanWarResult
{
    public class ClanWarResultTooltipScoreItem : MonoBehaviour
    {
        [SerializeField]
        private Text _text;
        [SerializeField]
        private Text _value;
        [SerializeField]
        private Image _icon;

        public void Init(ClanWarActivityType type, int count, int value, Sprite sprite)
        {
            _text.text = GetText(type, count);
            // The raw integer is printed, so 12 shows as "+12" without the StringUtils formatting
            // used elsewhere.
            _value.text = $"+{value}";
            _icon.sprite = sprite;
        }

        private string GetText(ClanWarActivityType type, int count)
        {
            switch (type)
            {
                case ClanWarActivityType.PARTICIPATE_CLAN_WAR:
                    return Localization.Get("LID.ClanWarResult.Tooltip.ParticipationInClanWar");
                case ClanWarActivityType.ATTACK_CLAN_WAR_POINT:
                    return Localization.Get("LID.ClanWarResult.Tooltip.BattlesAtPoint", count);
                case ClanWarActivityType.WIN_CLAN_WAR_POINT:
                    return Localization.Get("LID.ClanWarResult.Tooltip.WinApPoint", count);
                case ClanWarActivityType.CLAN_WAR_PLACE_1:
                    return Localization.Get("LID.ClanWarResult.Tooltip.PlaceInClanWar", 1);
                case ClanWarActivityType.CLAN_WAR_PLACE_2:
                    return Localization.Get("LID.ClanWarResult.Tooltip.PlaceInClanWar", 2);
                case ClanWarActivityType.CLAN_WAR_PLACE_3:
                    return Localization.Get("LID.ClanWarResult.Tooltip.PlaceInClanWar", 3);
                default:
                    return string.Empty;
            }
        }
    }
}
