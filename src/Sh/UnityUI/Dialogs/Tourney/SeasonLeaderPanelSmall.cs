/*
 * Fills one compact row of the current season's leader list with a character's place, name, clan
 * name, clan emblem and score, and opens that character's tooltip on click. The public Init
 * unpacks a leader record into the private Init, which stores the character for later clicks and
 * rewrites every visible field, so a row can be filled again with another leader. Places 1 to 3
 * get their own colours, and rows without a clan get the empty-clan name, the empty-clan colour
 * and an emblem built from a null standard.
 */
using Scripts.UnityUI.Dialogs.Clans;
using Sh.ServerInteraction;
using Sh.Tourney.Seasons;
using Sh.UI;
using Sh.UnityUI;

using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Tourney
{
    public class SeasonLeaderPanelSmall : MonoBehaviour
    {
        [SerializeField] private Text _place;
        [SerializeField] private Text _name;
        [SerializeField] private Text _clanName;
        [SerializeField] private RectTransform _clanEmblemParent;
        [SerializeField] private ClanEmblemView _clanEmblemPrefab;
        [SerializeField] private Text _scoreText;

        private const string EmptyClanIconColor = "#C1C1C1";

        /// <summary>
        /// Set by Init; until then it is null, and OnClick does nothing.
        /// </summary>
        private Character _character;
        /// <summary>
        /// The clan name's colour as the prefab had it, captured on the first Init so it can be put
        /// back later.
        /// </summary>
        private Color? _clanNameColor;

        public void Init(SeasonLeadersRecord.Leader leader)
        {
            Init(leader.Place, leader.Character, leader.Clan, leader.Score);
        }

        /// <summary>
        /// A null clanInfo counts as no clan; every clan-dependent field checks it rather than
        /// failing.
        /// </summary>
        private void Init(int place, Character character, ClanInfo clanInfo, int score)
        {
            _character = character;

            _place.text = StringUtils.FormatInt(place);
            ColorText(place);

            _name.text = _character.Name;
            _clanName.text = (clanInfo == null) ? Localization.Get("LID.Clans.EmptyClan") : clanInfo.Name;
            // Clears the emblem parent before the new emblem is added, so refilling a row leaves
            // one emblem, not a growing stack.
            Sh.UI.UIUtils.DestroyChildren(_clanEmblemParent);
            _scoreText.text = score.ToString();

            var clanEmblem = Object.Instantiate(_clanEmblemPrefab, _clanEmblemParent, false);
            // Gets the clan's standard, or null when there is no clan.
            clanEmblem.Init(clanInfo == null ? null:clanInfo.Standard);

            // The empty-clan colour is replaced by the original one when a reused row later gets a
            // clan.
            if (_clanNameColor == null)
            {
                _clanNameColor = _clanName.color;
            }
            _clanName.color = clanInfo == null ? Palette.EmptyClanName : _clanNameColor.Value;
        }

        /// <summary>
        /// Only places 1, 2 and 3 change the colour: place 2 gets Palette.TournamentPlace.Second,
        /// while place 0, a negative place or place 7 leave _place.color as it was.
        /// </summary>
        private void ColorText(int place)
        {
            if (place > 0 && place < 4)
            {
                switch (place)
                {
                    case 1:
                        _place.color = Palette.TournamentPlace.First;
                        break;
                    case 2:
                        _place.color = Palette.TournamentPlace.Second;
                        break;
                    case 3:
                        _place.color = Palette.TournamentPlace.Third;
                        break;
                }
            }
        }

        /// <summary>
        /// Shows the tooltip only if the default context for this character offers at least one
        /// button; otherwise the click has no effect.
        /// </summary>
        public void OnClick()
        {
            if (_character == null)
            {
                return;
            }

            var tooltipContext = CreateTooltipContext();

            if (tooltipContext.HasButtons())
            {
                var tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), transform.position);
                tooltip.Init(tooltipContext);
            }
        }

        /// <summary>
        /// Builds the default tooltip context for the stored character, with hide-all-dialogs
        /// turned off for the about-clan action.
        /// </summary>
        private CharacterTooltipContext CreateTooltipContext()
        {
            var tooltipContext = CharacterTooltipContext.CreateDefault(_character);
            tooltipContext.SetHideAllDialogsOnAboutClan(false);
            return tooltipContext;
        }
    }
}
