/*
 * Shows one clan row in the clan rating list. Init fills the place, place change, name, formatted
 * rating, category icon and emblem from an entry, and Clear resets the place and text widgets and
 * destroys the emblem children. A click opens a clan tooltip whose back action reopens the rating
 * dialog and restores its saved page and toggle.
 */
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class ClanRatingCarouselItem : CarouselItem<RatingTopEntry<RatingTopClanContainer.Extension>>
    {
        [SerializeField]
        private RatingPlace _place;

        [SerializeField]
        private RatingPlaceDiff _placeDiff;

        [SerializeField]
        private Text _rating;

        [SerializeField]
        private Image _ratingIcon;

        [SerializeField]
        private Text _clanName;

        [SerializeField]
        private RectTransform _infoRect;

        [SerializeField]
        private RectTransform _emblemContainer;

        [SerializeField]
        private Scripts.UnityUI.Dialogs.Clans.ClanEmblemView _emblemPrefab;

        [SerializeField]
        private Sprite _ratingSprite;

        [SerializeField]
        private Sprite _clanWarSprite;

        public void OnClick()
        {
            CharacterTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), this._infoRect.position);
            // The tooltip gets the clan's name and id, plus the callback that runs when the player
            // goes back from it.
            tooltip.Init(CharacterTooltipContext.CreateForClanInfo(Data.Ext.Clan.Name, Data.Ext.Clan.Id, OnBackToRating));
        }

        private void OnBackToRating()
        {
            RatingAndFriendsDialog dialog = Main.Instance.GuiManager.ShowDialog<RatingAndFriendsDialog>();
            dialog.RestoreLastState();
        }

        public override RatingTopEntry<RatingTopClanContainer.Extension> Data { get; protected set; }

        public override void Init(RatingTopEntry<RatingTopClanContainer.Extension> data)
        {
            Data = data;

            _place.Init(Data.Place, false);

            _placeDiff.Init(Data.Ext.PositionDelta);

            _clanName.text = Data.Ext.Clan.Name;

            _rating.text = StringUtils.FormatInt(Data.GetRating());

            // Only the Rating category uses the rating sprite, and any other category (clan wars)
            // uses the clan war sprite. SetNativeSize then resizes the image to match the chosen
            // sprite.
            _ratingIcon.sprite = Data.Ext.RatingCategory == ClansRatingPage.ClanTopCategoryType.Rating ? _ratingSprite : _clanWarSprite;
            _ratingIcon.SetNativeSize();

            SetEmblem(Data.Ext.Clan.Emblem);

        }

        private void SetEmblem(ClanInfo.Types.ClanEmblem clanStandard)
        {
            // Each call adds a new emblem under the container without removing the old one, so
            // callers run Clear before Init on a reused row, as the clan page does for its pinned
            // row.
            var emblem = Instantiate(_emblemPrefab);
            emblem.Init(clanStandard);
            emblem.transform.SetParent(_emblemContainer, false);
        }

        public override void Clear()
        {
            _place.Init(0, false);

            _placeDiff.Init(0);

            _rating.text = string.Empty;

            _clanName.text = string.Empty;

            ClearEmblem();
        }

        private void ClearEmblem()
        {
            // The child is detached before Destroy because Destroy only takes effect at the end of
            // the frame. If the child stayed parented, childCount would never drop and this loop
            // would not end.
            while (_emblemContainer.childCount > 0)
            {
                var child = _emblemContainer.GetChild(0);
                child.SetParent(null);
                Destroy(child.gameObject);
            }
        }
    }
}
