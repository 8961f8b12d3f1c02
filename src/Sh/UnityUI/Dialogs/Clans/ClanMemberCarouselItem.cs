/*
 * Row view for one clan member in the members carousel. Init fills place, name, level, rating and
 * role from the row's member data, and shows donations only when the row asks for extended info.
 * It uses the player's palette entries for the name background, resource graphics and texts when
 * the member is the session owner, and the others' entries otherwise. The info button appears only
 * when a clan tooltip context built for the member has buttons, and clicking it opens a
 * CharacterTooltip with such a context.
 */
namespace Sh.UnityUI.Dialogs.Clans
{
    using UnityEngine;
    using UnityEngine.UI;
    
    public class ClanMemberCarouselItem : CarouselItem<IClanMembersListItem>
    {
        /// <summary>
        /// Graphics that are recolored together with the player or others resource color.
        /// </summary>
        [SerializeField]
        private Graphic[] _coloredResources;
        [SerializeField]
        private Image _nameBackground;
        [SerializeField]
        private RatingPlace _characterPlace;
        [SerializeField]
        private Text _characterLevel;
        [SerializeField]
        private Text _characterRating;
        [SerializeField]
        private Text _characterClanWarPoints;
        [SerializeField]
        private GameObject _characterClanWarPointsObject;
        [SerializeField]
        private Text _characterDonations;
        [SerializeField]
        private GameObject _characterDonationsObject;
        [SerializeField]
        private Text _characterName;
        [SerializeField]
        private Text _clanRole;
        [SerializeField]
        private RectTransform _infoRect;
        [SerializeField]
        private Palette.Elements _playerBackColor;
        [SerializeField]
        private Palette.Elements _othersBackColor;
        [SerializeField]
        private Palette.Elements _playerResourceColor;
        [SerializeField]
        private Palette.Elements _othersResourceColor;
        [SerializeField]
        private Palette.Text _playerNameColor;
        [SerializeField]
        private Palette.Text _othersNameColor;

        public override IClanMembersListItem Data { get; protected set; }

        public override void Init(IClanMembersListItem data)
        {
            Data = data;
            
            var isExtended = data.ShowExtendedInfo;
            
            // The donations block is hidden for rows without extended info, and its text is then
            // left untouched.
            _characterDonationsObject.SetActive(isExtended);
            if(isExtended)
            {
                _characterDonations.text = StringUtils.FormatInt(data.Member.Donations);
            }

            // Builds a throwaway tooltip context only to decide whether the info button has
            // anything to offer.
            _infoRect.gameObject.SetActive(CreateTooltipContext().HasButtons());
            _characterPlace.Init(data.Place);
            _characterName.text = data.Member.Name;
            _characterLevel.text = data.Member.Level.ToString();
            _characterRating.text = StringUtils.FormatInt(data.Member.Rating);
            _clanRole.text = data.Member.Role.LocalizedName;
            
            var owner = Data.Member.GameId == Main.Instance.Session.Owner.Id;
            // Exactly one palette set applies per row: player colors for the session owner's own
            // row, and the others' colors for everyone else.
            _nameBackground.color = Palette.GetColor(owner ? _playerBackColor : _othersBackColor);
            foreach(var colored in _coloredResources)
            {
                colored.color = Palette.GetColor(owner ? _playerResourceColor : _othersResourceColor);
            }
            var textColor = Palette.GetColor(owner ? _playerNameColor : _othersNameColor);
            _clanRole.color = textColor;
            _characterName.color = textColor;
        }

        public override void Clear()
		{
			// Place 0 resets the place view, and the texts are emptied so the row shows no
			// previous member's values.
			_characterPlace.Init(0);
            _characterLevel.text = string.Empty;
            _characterRating.text = string.Empty;
            _characterName.text = string.Empty;
            _characterClanWarPoints.text = string.Empty;
            _characterDonations.text = string.Empty;
        }

        public void OnClick()
        {
            var context = CreateTooltipContext();
            if(context.HasButtons())
            {
                // ShowTooltip gets the nearest GuiBase above this row and the info button's
                // position.
                var tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), _infoRect.position);
                tooltip.Init(context);
            }
        }

        private CharacterTooltipContext CreateTooltipContext()
        {
            return new CharacterTooltipContext(
                CharacterTooltipContext.Type.Clan,
                new TooltipCharacterInfoClanMember(Data.Member)
            );
        }
    }
}
