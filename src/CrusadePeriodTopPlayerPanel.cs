/*
 * Fills one row of a crusade top list with a player's place, name, clan, clan emblem, score, level
 * and rank change, and opens a character tooltip when the row is tapped. Show stores the entry so
 * that OnClick and CreateTooltipContext can build the tooltip later, and OnClick does nothing
 * until Show has run once. A row can be shown again with another entry, so each Show call resets
 * the emblem and the clan-name color rather than adding to them.
 */
using Scripts.UnityUI.Dialogs.Clans;
using Sh;
using Sh.Crusade;
using Sh.ServerInteraction;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

public class CrusadePeriodTopPlayerPanel : MonoBehaviour
{
    [SerializeField] private Text _placeText;
    [SerializeField] private Image _placeBackgroundImage;
    [SerializeField] private Color[] _placeColors;
    [SerializeField] private Text _characterName;
    [SerializeField] private Text _clanName;
    [SerializeField] private RectTransform _clanIconParent;
    [SerializeField] private Text _score;
    [SerializeField] private ClanEmblemView _clanEmblemPrefab;
    [SerializeField] private GameObject _infoIcon;
    [SerializeField] private Text _level;
    [SerializeField] private Sh.UnityUI.RatingPlaceDiff _ratingPlaceDiff;

    private const string EmptyClanIconColor = "#C1C1C1";

    private CrusadeTopPlayer _data;
    private Color? _clanNameColor;

    public void Show(CrusadeTopPlayer data)
    {
        _data = data;
        
        // Places above 100 are shown as the fixed text ">100" instead of a number.
        _placeText.text = data.Place > 100 ? ">100" : data.Place.ToString();

        // The background tint is chosen by place and clamped to the last color. With three colors,
        // place 1 uses index 0, place 2 uses index 1 and place 50 uses index 2. A place of 0 or
        // below also uses index 0. For places over 100 the color is not set here.
        if (_placeColors.Length > 0 && data.Place <= 100)
        {
            var colorIndex = Mathf.Min(_placeColors.Length - 1, Mathf.Max(0, data.Place - 1));
            _placeBackgroundImage.color = _placeColors[colorIndex];
        }

        _characterName.text = data.Player.Character.Name;
        _clanName.text = data.Player.ClanInfo == null ? Localization.Get("LID.Clans.EmptyClan") : data.Player.ClanInfo.Name;
        
        // Old emblems are removed first so a reused row holds one emblem. Init gets a null
        // standard when the player has no clan.
        UIUtils.DestroyChildren(_clanIconParent);
        ClanEmblemView emblem = Instantiate(_clanEmblemPrefab, _clanIconParent, false);
        emblem.Init(data.Player.ClanInfo?.Standard);
        // The label's first color is saved once, so an entry with a clan gets its own color back
        // after an entry without a clan turned the label grey.
        if (_clanNameColor == null)
        {
            _clanNameColor = _clanName.color;
        }
        _clanName.color = data.Player.ClanInfo == null ? Palette.EmptyClanName : _clanNameColor.Value;

        _score.text = StringUtils.FormatInt(data.Score);
        // The info icon appears only when the tooltip would have buttons, which is the same test
        // OnClick uses before opening it.
        _infoIcon.SetActive(CreateTooltipContext().HasButtons());
        gameObject.SetActive(true);

        _level.text = data.Player.Character.Level.ToString();
        _ratingPlaceDiff.Init(data.PositionDif);
    }
    
    public void OnClick()
    {
        if (_data == null)
        {
            return;
        }

        var context = CreateTooltipContext();
            
        if (context.HasButtons())
        {
            var tooltip = Sh.Main.Instance.GuiManager.ShowTooltip<Sh.UnityUI.CharacterTooltip>(GetComponentInParent<Sh.UnityUI.GuiBase>(), transform.position);
            tooltip.Init(context);
        }
    }
        
    private Sh.UnityUI.CharacterTooltipContext CreateTooltipContext()
    {
        var context = Sh.UnityUI.CharacterTooltipContext.CreateDefault(_data.Player.Character);
        // нельзя просто закрыть все окна, т.к. можно попасть в тупик (закроется и окно турниров)
        context.SetHideAllDialogsOnAboutClan(false);
        return context;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
