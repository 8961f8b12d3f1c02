/*
 * One player row in the season top list. It shows the place as a prize sprite or as text, then the
 * name, clan emblem, score, level and rank change. Clicking opens a character tooltip, but only
 * when the tooltip would have buttons.
 */
using Scripts.UnityUI.Dialogs.AdminMessages;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.Tourney.Seasons;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Tourney.Pages
{
	public class TourneySeasonTopPlayerPanel : MonoBehaviour
	{
		private const string EmptyClanIconColor = "#C1C1C1";

		[SerializeField] private Text _placeText;
		[SerializeField] private Color[] _placeColors;
		[SerializeField] private Image _prizePlaceImage;
		[SerializeField] private Sprite[] _prizePlaceSprites;
		[SerializeField] private Text _characterName;
        [SerializeField] private Text _clanName;
        [SerializeField] private RectTransform _clanIconParent;
        [SerializeField] private Text _score;
        [SerializeField] private ClanEmblemView _clanEmblemPrefab;
        [SerializeField] private GameObject _infoIcon;
        [SerializeField] private Text _level;
        [SerializeField] private RatingPlaceDiff _ratingPlaceDiff;

        private SeasonLeadersRecord.Leader _data;

		public void Show(SeasonLeadersRecord.Leader data)
		{
			_data = data;

			// Places above 100 all show as ">100".
			_placeText.text = data.Place > 100 ? ">100" : data.Place.ToString();
			// The first places use sprites instead of text. Example: with three sprites, place 2
			// uses sprite index 1 and hides the text, while place 4 shows the text "4".
			if (data.Place - 1 < _prizePlaceSprites.Length)
			{
				_prizePlaceImage.sprite = _prizePlaceSprites[data.Place - 1];
				_prizePlaceImage.gameObject.SetActive(true);
				_placeText.gameObject.SetActive(false);
			}
			else
			{
				_prizePlaceImage.gameObject.SetActive(false);
				_placeText.gameObject.SetActive(true);
			}
            
			_characterName.text = data.Character.Name;
			_clanName.text = data.Clan == null ? Localization.Get("LID.Clans.EmptyClan") : data.Clan.Name;

            // The emblem is rebuilt on each Show, so the old instance is removed first. A player
            // with no clan passes a null standard.
            Sh.UI.UIUtils.DestroyChildren(_clanIconParent);
            var clanEmblemInstance = Object.Instantiate(_clanEmblemPrefab, _clanIconParent, false);
            clanEmblemInstance.Init(data.Clan == null ? null : data.Clan.Standard);        

            _score.text = StringUtils.FormatInt(data.Score);
            
            // The info icon uses the same HasButtons test as OnClick, so it appears only when
            // clicking would open a tooltip.
            _infoIcon.SetActive(CreateTooltipContext().HasButtons());

            gameObject.SetActive(true);

            _level.text = data.Character.Level.ToString();

            _ratingPlaceDiff.Init(data.PositionDif);      
		}

        public void OnClick()
        {
			if (_data == null)
				return;

            var context = CreateTooltipContext();

            if (context.HasButtons())
            {
                var t = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(),
                    transform.position);
                t.Init(context);
            }
        }

		/// <summary>
		/// Needs _data to be set, so it is only called after Show has stored it.
		/// </summary>
		private CharacterTooltipContext CreateTooltipContext()
		{
			var context = CharacterTooltipContext.CreateDefault(_data.Character);
			context.SetHideAllDialogsOnAboutClan(false);
			return context;
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
