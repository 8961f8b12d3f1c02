/*
 * One player row, used both in the rating list and as the local player's pinned row. Init fills
 * the place, place change, name, level, formatted rating and clan info. The info area shows only
 * when a tooltip built for that character would have buttons, and a click opens that tooltip,
 * whose back action reopens the rating dialog at its saved state.
 */
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;
using Scripts.UnityUI.Dialogs.Clans;

namespace Sh.UnityUI
{
    public class PlayersRatingCarouselItem : CarouselItem<RatingTopCharacterContainerDefault.RatingEntry>
    {
        [SerializeField]
        private RatingPlace _characterPlace;

        [SerializeField]
        private RatingPlaceDiff _characterPlaceDiff;

        [SerializeField]
        private Text _characterLevel;

        [SerializeField]
        private Text _characterRating;

        [SerializeField]
        private Text _characterName;

        [SerializeField]
        private RectTransform _infoRect;

        [SerializeField]
        private RectTransform _clanEmblemContainer;

        [SerializeField]
        private ClanEmblemView _emblemPrefab;

        [SerializeField]
        private Text _clanName;

        /// <summary>
        /// Created on the first refresh and then reused, so repeated Init calls don't add more
        /// emblems.
        /// </summary>
        private ClanEmblemView _clanEmblem;

        /// <summary>
        /// This is set only by the two-argument Init. The single-argument Init keeps whatever value
        /// was set before, which is false unless it was set.
        /// </summary>
        private bool _isCurrentPlayer;

        public void OnClick()
        {
            // Data stays null until the first Init, so clicking an empty row does nothing.
            if (Data == null)
                return;

            CharacterTooltipContext context = CreateTooltipContext();
            if (context.HasButtons())
            {
                CharacterTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), this._infoRect.position);
                tooltip.Init(context);
            }
        }

        private CharacterTooltipContext CreateTooltipContext()
        {
            var context = CharacterTooltipContext.CreateDefault(Data.Ext.Character);
            context.SetBackAction(OnBackToRating);
            return context;
        }

        private void OnBackToRating()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<RatingAndFriendsDialog>();
            dialog.RestoreLastState();
        }

        public override RatingTopCharacterContainerDefault.RatingEntry Data { get; protected set; }

        public void Init(RatingTopCharacterContainerDefault.RatingEntry data, bool isPlayer)
        {
            // The flag is stored before the shared Init runs because RefreshClanInfo reads it.
            _isCurrentPlayer = isPlayer;
            Init(data);
        }

        public override void Init(RatingTopCharacterContainerDefault.RatingEntry data)
        {
            Data = data;
            _characterPlace.Init(Data.Place, false);

            _characterPlaceDiff.Init(Data.Ext.PositionDelta);

            _characterName.text = Data.Ext.Character.Name;

            _characterLevel.text = Data.Ext.Character.Level.ToString();

            _characterRating.text = StringUtils.FormatInt(Data.GetRating());

            // A tooltip context is built here only to test for buttons. OnClick builds a new one
            // each time it runs.
            _infoRect.gameObject.SetActive(CreateTooltipContext().HasButtons());

            RefreshClanInfo();
        }

        private void RefreshClanInfo()
        {
            // The emblem is placed under the container as it is created, without keeping world
            // position.
            if (_clanEmblem == null)
            {
                _clanEmblem = Instantiate(_emblemPrefab, _clanEmblemContainer, false);
            }
            _clanName.text = Data.Ext.ClanName;
            // A missing emblem is treated as no clan.
            if (Data.Ext.ClanEmblem != null)
            {
                _clanEmblem.Init(Data.Ext.ClanEmblem);
            }
            else
            {
                // Only in this branch does the name color change: the dark background color for
                // the current player's row, and the empty-clan color for anyone else.
                _clanEmblem.InitEmpty();
                _clanName.color = _isCurrentPlayer ? Palette.GetColor(Palette.Background.Dark) : Palette.EmptyClanName;
            }
        }

        /// <summary>
        /// The clan emblem and clan name are left as they are, and the next Init rewrites them
        /// through RefreshClanInfo.
        /// </summary>
        public override void Clear()
        {
            _characterPlace.Init(0, false);

            _characterPlaceDiff.Init(0);

            _characterLevel.text = string.Empty;

            _characterRating.text = string.Empty;

            _characterName.text = string.Empty;
        }
    }
}
