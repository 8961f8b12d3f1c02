/*
 * Fills the profile's tournament section from IProfileTourneyData. It shows three cups with
 * counts, the best place or medal, and the participation count. Init reads the tourney manager's
 * state once to decide whether the cup tooltips should explain that tournaments are locked by
 * requirements.
 */
using System;
using Sh.ResourceLoading.Icons;
using Sh.Tourney.States;
using Sh.UnityUI.Dialogs.Tourney.Pages;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class ProfileTourneysView : ProfileView<IProfileTourneyData>
    {
        [Serializable]
        public class Cup
        {
            [SerializeField]
            private Image _cupImage;

            [SerializeField]
            private Text _countLabel;

            /// <summary>
            /// Applied to the cup image when the count is zero, dimming it to 30% alpha.
            /// </summary>
            private readonly Color _opacity = new Color(1f, 1f, 1f, 0.3f);

            public Vector3 TooltipPosition()
            {
                // Places the tooltip above the image centre, raised by half the image's scaled
                // width.
                return _cupImage.transform.position + new Vector3(0f, _cupImage.rectTransform.sizeDelta.x * _cupImage.rectTransform.lossyScale.x * 0.5f);
            }
            
            public void Init(string spriteName, int count)
            {
                // The image stays hidden until its icon loads, then takes the sprite's native
                // size.
                _cupImage.gameObject.SetActive(false);
                RawIconLoader.Load(_cupImage, spriteName, () =>
                {
                    _cupImage.gameObject.SetActive(true);
                    _cupImage.SetNativeSize();
                });
                // A zero count dims the cup and hides its label. Other counts read, for example,
                // "x3".
                if (count == 0)
                {
                    _cupImage.color = _opacity;
                    _countLabel.gameObject.SetActive(false);
                }
                else
                {
                    _countLabel.text = string.Format("x{0}", StringUtils.FormatInt(count));
                }
            }
        }

        [Serializable]
        public class BestPlace
        {
            [SerializeField]
            private GameObject _root;

            [SerializeField]
            private Image _placeImage;

            [SerializeField]
            private Text _placeLabel;

            [SerializeField]
            private Text _medalistLabel;

            [SerializeField]
            private Button _infoButton;

            [SerializeField]
            private GameObject _infoImage;

            private readonly Vector2 _medalistPositionOffset = new Vector2(0f, -20f);

            public void Init(int bestPlace, int bestSeason, bool showInfoButton)
            {
                // A place of 0 means no recorded best place, so the whole block is hidden.
                if (bestPlace == 0)
                {
                    _root.SetActive(false);
                    return;
                }
                _placeImage.gameObject.SetActive(false);
                var type = TourneyFinishedSeasonLeaderPanel.GetPlaceIconForProfile(bestPlace);
                RawIconLoader.Load(_placeImage, type, () =>
                {
                    _placeImage.gameObject.SetActive(true);
                    _placeImage.SetNativeSize();
                });

                // Places 1 to 3 count as medals. For place 2 the medalist label shows and the
                // place label hides. For place 7 the place label shows "7" on a new line at size
                // 84.
                var isTop3 = bestPlace > 0 && bestPlace < 4;
                _placeLabel.gameObject.SetActive(!isTop3 && bestPlace != 0);
                _placeLabel.text = Localization.Get("LID.Profile.Tournament.BestPlace", string.Format("\n<size=84>{0}</size>", ProfileTourneysView.Hundredtize(bestPlace)));

                _medalistLabel.gameObject.SetActive(isTop3);
                _medalistLabel.text = Localization.Get("LID.Profile.Tournament.Medalist", bestSeason);

                // Medal icons are shifted down by 20 units times the image's vertical scale, and
                // other places stay centred.
                _placeImage.rectTransform.anchoredPosition = !isTop3 ? Vector2.zero : _medalistPositionOffset * _placeImage.rectTransform.lossyScale.y;
                
                // The info button works only when the list holds more than one season.
                _infoButton.interactable = showInfoButton;
                _infoImage.SetActive(showInfoButton);
            }
        }

        [SerializeField]
        private Cup _cup1;

        [SerializeField]
        private Cup _cup2;

        [SerializeField]
        private Cup _cup3;

        [SerializeField]
        private BestPlace _bestPlace;

        [SerializeField]
        private Text _participationCountLabel;

        [SerializeField]
        private RectTransform _bestLevelTooltipTransform;

        /// <summary>
        /// Stays false unless the tourney state is unavailable because of requirements.
        /// </summary>
        private bool _tournamentIsLocked;

        protected override IProfileTourneyData GetData(ProfileData data)
        {
            return data.Tourney;
        }

        protected override void Init()
        {
            _cup1.Init(DataHelper.Profile.GetFirstCupIcon(), Data.Cup1);
            _cup2.Init(DataHelper.Profile.GetSecondCupIcon(), Data.Cup2);
            _cup3.Init(DataHelper.Profile.GetThirdCupIcon(), Data.Cup3);
            _bestPlace.Init(Data.BestTournamentPlace, Data.BestTournamentSeason, Data.SeasonPlacesList.Count > 1);
            // Negative participation counts are shown as 0.
            _participationCountLabel.text = Localization.Get("LID.Profile.Tournament.ParticipationCount", Mathf.Max(0, Data.ParticipationCount));
            var state = Main.Instance.Session.TourneyManager.GetState() as TourneyStateUnavailable;
            if (state != null)
            {
                var reason = state.GetReason();
                _tournamentIsLocked = reason == ServerInteraction.TourneyStateUnavailable.Types.Reason.TOURNEY_UNAVAILABLE_REASON_REQUIREMENTS;
            }
        }

        public void OnBestPlayerClick()
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<ProfileTourneyPlacesTooltip>(GetComponentInParent<GuiBase>(), _bestLevelTooltipTransform.position);
            tooltip.Init(Data);
        }

        public void OnFirstCupClick()
        {
            ShowCupTooltip(_cup1.TooltipPosition());
        }

        public void OnSecondCupClick()
        {
            ShowCupTooltip(_cup2.TooltipPosition());
        }

        public void OnThirdCupClick()
        {
            ShowCupTooltip(_cup3.TooltipPosition());
        }

        private void ShowCupTooltip(Vector3 position)
        {
            // Cup clicks show a tooltip only when tournaments are locked by requirements, and
            // otherwise do nothing.
            if (!_tournamentIsLocked)
            {
                return;
            }
            var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(), position);
            tooltip.Init(Localization.Get("LID.Profile.Tournament.NotAvailableByRestrictions"), SimpleTooltip.ArrowPointing.Down);            
        }
        
        public static string Hundredtize(int value)
        {
            // Turns 0 into ">100" and leaves any other value as its plain number.
            return value != 0 ? value.ToString() : ">100";
        }
    }
}
