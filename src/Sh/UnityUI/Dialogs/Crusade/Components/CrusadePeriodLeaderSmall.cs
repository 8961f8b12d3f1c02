/*
 * Shows a compact crusade leaderboard entry with place, character name, clan name, clan emblem and
 * score, and opens a character tooltip on tap. The public Init unpacks a CrusadeTopPlayer. The
 * private Init fills the widgets and keeps the character for OnClick, which does nothing before
 * the first Init. Unlike the full player panel, the place is printed as a formatted number with no
 * ">100" cap.
 */
using Scripts.UnityUI.Dialogs.Clans;
using Sh.Crusade;
using Sh.ServerInteraction;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Crusade.Components
{
    public class CrusadePeriodLeaderSmall : MonoBehaviour
    {
        [SerializeField] private Text _place;
        [SerializeField] private Text _name;
        [SerializeField] private Text _clanName;
        [SerializeField] private RectTransform _clanEmblemParent;
        [SerializeField] private ClanEmblemView _clanEmblemPrefab;
        [SerializeField] private Text _scoreText;
        
        private const string EmptyClanIconColor = "#C1C1C1";

        private Character _character;
        private Color? _clanNameColor;

        public void Init(CrusadeTopPlayer leader)
        {
            Init(leader.Place, leader.Player.Character, leader.Player.ClanInfo, leader.Score);
        }
        
        private void Init(int place, Character character, ClanInfo clanInfo, int score)
        {
            _character = character;
            
            _place.text = StringUtils.FormatInt(place);
            _name.text = _character.Name;
            _clanName.text = clanInfo == null ? Localization.Get("LID.Clans.EmptyClan") : clanInfo.Name;

            // Previous emblems are removed so a reused entry holds a single one. A null standard
            // is passed when there is no clan.
            UIUtils.DestroyChildren(_clanEmblemParent);
            _scoreText.text = score.ToString();
            ClanEmblemView emblem = Instantiate(_clanEmblemPrefab, _clanEmblemParent, false);
            emblem.Init(clanInfo?.Standard);
            // The empty-clan color is replaced by the original one when a reused row gets a clan.
            if (_clanNameColor == null)
            {
                _clanNameColor = _clanName.color;
            }
            _clanName.color = clanInfo == null ? Palette.EmptyClanName : _clanNameColor.Value;
        }

        public void OnClick()
        {
            if (_character == null)
            {
                return;
            }

            var context = CreateTooltipContext();
            
            // The tooltip opens only if the default context for this character offers buttons.
            if (context.HasButtons())
            {
                var tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), transform.position);
                tooltip.Init(context);
            }
        }
        
        /// <summary>
        /// Starts from the default context for the stored character and turns off closing all
        /// dialogs when the clan info is opened.
        /// </summary>
        private CharacterTooltipContext CreateTooltipContext()
        {
            var context = CharacterTooltipContext.CreateDefault(_character);
            // нельзя просто закрыть все окна, т.к. можно попасть в тупик (закроется и окно турниров)
            context.SetHideAllDialogsOnAboutClan(false);
            return context;
        }
    }
}
