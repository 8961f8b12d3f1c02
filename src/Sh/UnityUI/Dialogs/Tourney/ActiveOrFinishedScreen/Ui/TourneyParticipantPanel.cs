/*
 * Fills one participant card: name, clan name and emblem, score, place badge, one bottom block and
 * background colors. Init picks a background state from the player's attack on this participant,
 * lets places 1 to 3 override it, and applies the matching entry of the serialized settings list.
 * Init also stores the participant and click callback that OnClick hands back, so Init has to run
 * before OnClick.
 */
using System;
using System.Collections.Generic;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.Tourney;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Tourney.ActiveOrFinishedScreen.Ui
{
    public class TourneyParticipantPanel : MonoBehaviour
    {
        [Header("Character and Clan")] [SerializeField]
        private Text _characterName;

        [SerializeField] private Text _clanName;
        [SerializeField] private RectTransform _clanIconParent;
        [SerializeField] private ClanEmblemView _clanEmblemPrefab;
        [SerializeField] private Color _textColorMy;
        [SerializeField] private Color _textColorEnemy;

        [Header("Current Score")] [SerializeField]
        private Text _currentScore;

        [Header("Bottom blocks")] [SerializeField]
        private GameObject _bottomBlockRewards;

        [SerializeField] private Text _rewardText;

        [SerializeField] private GameObject _bottomBlockMe;
        [SerializeField] private GameObject _bottomBlockVictory;
        [SerializeField] private GameObject _bottomBlockDefeat;

        [Header("Background")] [SerializeField]
        private GameObject _meOutlineGameObject;

        /// <summary>
        /// Looked up by state in Init; List.Find returns a default struct when no entry matches,
        /// which gives zeroed colors and no sprite.
        /// </summary>
        [SerializeField] private List<PanelStateSettings> _backSettings;
        [SerializeField] private Image _background;
        [SerializeField] private Image _frameImage;
        [SerializeField] private Image[] _backgroundImages;
        [SerializeField] private Image[] _elements;

        [Header("Place")] [SerializeField] private Text _placeText;
        [SerializeField] private GameObject _placeGameObject;
        [SerializeField] private Image _placeImage;
        [SerializeField] private Sprite[] _placeImages;

        [SerializeField] private GameObject _attackedThisPhaseGameObject;
        
        private const string EmptyClanIconColor = "#C1C1C1";

        private Action<TourneyParticipantInfo> _onParticpantClick;
        private TourneyParticipantInfo _particpant;

        public void Init(
            TourneyParticipantInfo participant,
            Action<TourneyParticipantInfo> onParticpantClick,
            TourneyInfo tourneyInfo,
            bool tourneyFinished)
        {
            var state = PanelState.Default;

            _particpant = participant;
            _onParticpantClick = onParticpantClick;
            _characterName.text = participant.Name;
            // A participant without a clan shows the localized empty-clan text.
            _clanName.text = participant.Clan == null ? Localization.Get("LID.Clans.EmptyClan") : participant.Clan.Name;

            // The old emblem is removed first so a reused panel does not stack emblems.
            _clanIconParent.DestroyChildren();

            Instantiate(_clanEmblemPrefab, _clanIconParent)
                .Init(participant.Clan == null ? null : participant.Clan.Standard);

            _currentScore.text = participant.Score.FormatInt();
            _characterName.color = participant.IsMe() ? _textColorMy : _textColorEnemy;
            _meOutlineGameObject.SetActive(_particpant.IsMe());

            // Place p uses sprite p-1 while one exists; with three sprites, place 3 shows the
            // third image and place 4 shows the text "4".
            if (participant.Place - 1 < _placeImages.Length)
            {
                _placeImage.sprite = _placeImages[participant.Place - 1];

                _placeGameObject.SetActive(true);
                _placeText.gameObject.SetActive(false);
            }
            else
            {
                _placeGameObject.SetActive(false);
                _placeText.text = participant.Place.ToString();

                _placeText.gameObject.SetActive(true);
            }

            // All bottom blocks are hidden first so a reused panel ends with at most one visible.
            _bottomBlockMe.SetActive(false);
            _bottomBlockDefeat.SetActive(false);
            _bottomBlockVictory.SetActive(false);
            _bottomBlockRewards.SetActive(false);

            // The player's own card takes priority, then the attack result, then the reward hint,
            // which only shows while the tourney is running.
            if (_particpant.IsMe())
            {
                _bottomBlockMe.SetActive(true);
            }
            else if (tourneyInfo.PlayerHadAttackedParticipant(participant.Id))
            {
                // Any result other than WIN counts as a loss here.
                if (tourneyInfo.GetPlayerAttackResult(participant.Id) != Settings.BattleResultType.WIN)
                {
                    state = PanelState.Lose;
                    _bottomBlockDefeat.SetActive(true);
                }
                else
                {
                    state = PanelState.Win;
                    _bottomBlockVictory.SetActive(true);
                }
            }
            else if (!tourneyFinished)
            {
                _rewardText.text = Localization.Get(
                    "LID.TourneyScreen.Reward$1",
                    participant.GetScoreForVictory().Max);
                _bottomBlockRewards.SetActive(true);
            }

            // The podium state replaces win, lose or default for the background only, e.g. a
            // beaten opponent in second place gets the SecondPlace look but keeps the defeat
            // block.
            if (_particpant.Place < 4)
            {
                state = _particpant.Place switch
                {
                    1 => PanelState.FirstPlace,
                    2 => PanelState.SecondPlace,
                    3 => PanelState.ThirdPlace,
                    _ => state
                };
            }

            {
                var settings = _backSettings.Find(settings => settings.state == state);
                ApplyBackSettings(settings);

                // The attacked-this-phase marker only shows while the tourney is running.
                _attackedThisPhaseGameObject.SetActive(
                    !tourneyFinished && tourneyInfo.ParticipantHadAttackedInLastPhase(participant.Id));
            }
        }

        private void ApplyBackSettings(PanelStateSettings settings)
        {
            _frameImage.color = settings.frameColor;
            _background.sprite = settings.background;

            foreach (var backgroundImage in _backgroundImages)
            {
                backgroundImage.color = settings.backgroundColor;
            }

            foreach (var backgroundImage in _elements)
            {
                backgroundImage.color = settings.elementsColor;
            }
        }

        public void OnClick()
        {
            // Returns the participant stored by the last Init to the caller's callback.
            _onParticpantClick(_particpant);
        }

        private enum PanelState
        {
            Default = 0,
            Win,
            Lose,
            FirstPlace,
            SecondPlace,
            ThirdPlace
        }

        /// <summary>
        /// Serializable so each state's colors and sprite can be set in the inspector.
        /// </summary>
        [Serializable]
        private struct PanelStateSettings
        {
            public PanelState state;
            public Color backgroundColor;
            public Color frameColor;
            public Color elementsColor;
            public Sprite background;
        }
    }
}
