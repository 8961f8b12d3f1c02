/*
 * One row of the clan-war result list, showing place, clan name, emblem, and rating and resource
 * values. For places 1 to 3 with a positive place bonus, a goblet is shown and the animator is
 * triggered. OnGobletAnimationEndScale then starts a two-second count-up of both values from their
 * non-bonus amount to their full total, and a fade trigger follows. The rating and resource values
 * are structs held in fields, so their count-up state lives in this component.
 */
using System.Collections;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;
using ClanWarActivityType = Sh.Settings.ClanWarsSettings.Types.ClanWarActivityType;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanWarResult
{
    [RequireComponent(typeof(Animator))]
    public class ClanWarResultPositionItem : MonoBehaviour
    {
        [SerializeField]
        private Text _position;
        [SerializeField]
        private Text _clanName;
        [SerializeField]
        private ClanEmblemView _clanEmblemView;
        [SerializeField]
        private Transform _clanEmblemRoot;

        [SerializeField]
        private GameObject _animatedObject;
        [SerializeField]
        private Image _gobletIcon;
        [SerializeField]
        private SpriteStorage _gobletsStorage;
        [SerializeField]
        private ValueItem _clanRatingValueItem;
        [SerializeField]
        private ValueItem _clanResourceValueItem;
        [SerializeField]
        private Colors _colors;

        [SerializeField]
        private Animator _animator;
        
        /// <summary>
        /// Length in seconds of the count-up in ParamsAnimation.
        /// </summary>
        private const float AnimationDuration = 2f;
        private const string _playAnimationTrigger = "PlayAnimation";
        private const string _textFadeOutTrigger = "TextFadeOut";
        
        /// <summary>
        /// The emblem is instantiated once and reused when Init is called again on the same row.
        /// </summary>
        private ClanEmblemView _currentClanEmblem;

        internal void Init(ClanWarScoresResult.Types.ClanScore clanScore)
        {
            _clanRatingValueItem.Init(clanScore.ClanRatingsList);
            _clanResourceValueItem.Init(clanScore.ClanResourceList);

            // Example: Place 2 shows "2." in SecondPlaceColor; places beyond 3 use the default
            // colour.
            _position.text = $"{clanScore.Place}.";
            _position.color = GetPlaceColor(clanScore.Place);
            _clanName.text = clanScore.Clan.Name;
            _clanName.color = clanScore.Clan.Id == Main.Instance.Session.ClanManager.GetPlayerClan().Id
                ? _colors.CurrentClanTextColor
                : _colors.DefaultTextColor;

            if (_currentClanEmblem == null)
            {
                _currentClanEmblem = Instantiate(_clanEmblemView);
                _currentClanEmblem.transform.SetParent(_clanEmblemRoot, false);
            }

            _currentClanEmblem.Init(clanScore.Clan.Standard);

            // The goblet stays hidden unless the place is 1 to 3 and a place bonus exists.
            _animatedObject.SetActive(false);
            if (clanScore.Place >= 1 && clanScore.Place <= 3 && HasAnyAdditonalValues(clanScore))
            {
                _gobletIcon.sprite = GetGobletSprite(clanScore.Place);
                _animatedObject.SetActive(true);
                _animator.SetTrigger(_playAnimationTrigger);
            }
        }

        /// <summary>
        /// True when place-reward entries sum above zero in the resources or, failing that, in the
        /// ratings. Every value is added and non-place values are taken back out. Example: ATTACK
        /// 10 and PLACE_1 50 give 10 + 50 - 10 = 50, which is positive.
        /// </summary>
        private bool HasAnyAdditonalValues(ClanWarScoresResult.Types.ClanScore clanScore)
        {
            var sum = 0;
            var resourceScores = clanScore.ClanResourceList;
            for (int i = 0; i < resourceScores.Count; i++)
            {
                sum += resourceScores[i].Value;
                if (resourceScores[i].ActivityType != ClanWarActivityType.CLAN_WAR_PLACE_1 &&
                    resourceScores[i].ActivityType != ClanWarActivityType.CLAN_WAR_PLACE_2 &&
                    resourceScores[i].ActivityType != ClanWarActivityType.CLAN_WAR_PLACE_3)
                {
                    sum -= resourceScores[i].Value;
                }
            }
            if (sum > 0)
            {
                return true;
            }

            sum = 0;
            var ratingScores = clanScore.ClanRatingsList;
            for (int i = 0; i < ratingScores.Count; i++)
            {
                sum += ratingScores[i].Value;
                if (ratingScores[i].ActivityType != ClanWarActivityType.CLAN_WAR_PLACE_1 &&
                    ratingScores[i].ActivityType != ClanWarActivityType.CLAN_WAR_PLACE_2 &&
                    ratingScores[i].ActivityType != ClanWarActivityType.CLAN_WAR_PLACE_3)
                {
                    sum -= ratingScores[i].Value;
                }
            }
            if (sum > 0)
            {
                return true;
            }

            return false;
        }

        [System.Serializable]
        public struct ValueItem
        {
            public Text Value;
            public Text AdditionalValue;
            public Image ArrowIcon;

            public Color DefaultColor;
            public Color ActiveAnimationColor;

            int _currentValue;
            int _targetValue;

            internal void Init(System.Collections.ObjectModel.ReadOnlyCollection<ClanWarScoresResult.Types.ActivityScoreValue> clanResourceList)
            {
                // Example: ATTACK 10 and PLACE_2 30 give current 10 and target 40. The row shows
                // "+10" with an additional "30".
                _currentValue = _targetValue = 0;
                for (int i = 0; i < clanResourceList.Count; i++)
                {
                    _targetValue += clanResourceList[i].Value;

                    if (clanResourceList[i].ActivityType != ClanWarActivityType.CLAN_WAR_PLACE_1 &&
                        clanResourceList[i].ActivityType != ClanWarActivityType.CLAN_WAR_PLACE_2 &&
                        clanResourceList[i].ActivityType != ClanWarActivityType.CLAN_WAR_PLACE_3)
                    {
                        _currentValue += clanResourceList[i].Value;
                    }
                }

                Value.text = $"+{StringUtils.FormatInt(_currentValue)}";
                Value.color = DefaultColor;
                AdditionalValue.text = StringUtils.FormatInt(_targetValue - _currentValue);
                AdditionalValue.color = ActiveAnimationColor;
                ArrowIcon.color = ActiveAnimationColor;
            }

            /// <summary>
            /// t below 1 interpolates in the animation colour; t of 1 or more shows the exact
            /// target in the default colour.
            /// </summary>
            internal void UpdateValue(float t)
            {
                if (t >= 1f)
                {
                    Value.text = $"+{StringUtils.FormatInt(_targetValue)}";
                    Value.color = DefaultColor;
                }
                else
                {
                    // The cast truncates. With 10 to 40 at t = 0.49 the lerp gives 24.7, shown as
                    // 24.
                    var value = Mathf.Lerp(_currentValue, _targetValue, t);
                    Value.text = $"+{StringUtils.FormatInt((int)value)}";
                    Value.color = ActiveAnimationColor;
                }
            }
        }

        [System.Serializable]
        public struct Colors
        {
            public Color DefaultTextColor;
            public Color CurrentClanTextColor;
            public Color FirstPlaceColor;
            public Color SecondPlaceColor;
            public Color ThirdPlaceColor;
        }

        /// <summary>
        /// Starts ParamsAnimation; each call starts another coroutine that runs alongside any
        /// earlier one.
        /// </summary>
        public void OnGobletAnimationEndScale()
        {
            StartCoroutine(ParamsAnimation());
        }

        /// <summary>
        /// Advances t = playTime / 2 each frame. The last frame inside the loop has t below 1, so
        /// the final UpdateValue(1f) lands both values exactly on their targets before the fade
        /// trigger.
        /// </summary>
        IEnumerator ParamsAnimation()
        {
            float playTime = 0f;

            while (playTime < AnimationDuration)
            {
                var t = playTime / AnimationDuration;
                _clanRatingValueItem.UpdateValue(t);
                _clanResourceValueItem.UpdateValue(t);

                playTime += Time.deltaTime;
                yield return null;
            }

            _clanRatingValueItem.UpdateValue(1f);
            _clanResourceValueItem.UpdateValue(1f);
            _animator.SetTrigger(_textFadeOutTrigger);
        }

        /// <summary>
        /// Called only for places 1 to 3; other places return null.
        /// </summary>
        private Sprite GetGobletSprite(int position)
        {
            switch (position)
            {
                case 1:
                    return _gobletsStorage.GetSprite("gobletGold");
                case 2:
                    return _gobletsStorage.GetSprite("gobletSilver");
                case 3:
                    return _gobletsStorage.GetSprite("gobletBronze");
                default:
                    return null;
            }
        }

        /// <summary>
        /// Places outside 1 to 3 fall back to the default text colour.
        /// </summary>
        private Color GetPlaceColor(int position)
        {
            switch (position)
            {
                case 1:
                    return _colors.FirstPlaceColor;
                case 2:
                    return _colors.SecondPlaceColor;
                case 3:
                    return _colors.ThirdPlaceColor;
                default:
                    return _colors.DefaultTextColor;
            }
        }
    }
}
