/*
 * Shows who has beaten a portal level. The dialog's Init asks the portal for the level's winners,
 * and InitWinners later receives them. If the dialog has been destroyed by then, the result is
 * dropped. Otherwise the waiting indicator is hidden and the carousel is filled with rating
 * entries. The container joins character info with win times by character id and rates each entry
 * by its WinTime. Each carousel item shows the place, level, name, clan and time since the win,
 * and shows an info button only when a character tooltip would have buttons.
 */
using System.Collections.Generic;
using System.Linq;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.ServerInteraction;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Portal {
  public class PortalLevelWinCarouselItem : CarouselItem<PortalLevelWinContainer.RatingEntry> {
    [SerializeField] Text _placeLabel;
    [SerializeField] Text _levelLabel;
    [SerializeField] Text _nameLabel;
    [SerializeField] RectTransform _infoButtonTransform;
    [SerializeField] Text _clanNameLabel;
    [SerializeField] RectTransform _clanEmblemTransform;
    [SerializeField] ClanEmblemView _clanEmblemViewPrefab;
    [SerializeField] Text _timeAgoLabel;
    [SerializeField] Button _infoButton;
    public override PortalLevelWinContainer.RatingEntry Data { get; protected set; }
    ClanEmblemView _clanEmblem;

    ClanEmblemView GetClanEmblem() {
      // Creates the emblem under _clanEmblemTransform on the first call and returns the same
      // instance afterwards, so repeated Init calls reuse it.
      return _clanEmblem ?? (_clanEmblem = Instantiate(_clanEmblemViewPrefab, _clanEmblemTransform, false));
    }

    public override void Init(PortalLevelWinContainer.RatingEntry data) {
      Data = data;
      _placeLabel.text = StringUtils.FormatInt(Data.Place);
      _levelLabel.text = StringUtils.FormatInt(Data.Ext.Character.Level);
      _nameLabel.text = Data.Ext.Character.Name;
      _clanNameLabel.text = Data.Ext.ClanName;
      GetClanEmblem().Init(Data.Ext.ClanEmblem);
      // An entry with no emblem gets the empty-clan colour on its clan name.
      if (Data.Ext.ClanEmblem == null) {
        _clanNameLabel.color = Palette.EmptyClanName;
      }
      _timeAgoLabel.text = Localization.Get("LID.AttackLog.Time.Ago", DateUtils.FormatSeconds(Data.Ext.SecondsAgo, 2));
      // The tooltip context is built once here to decide both whether the button is enabled and
      // whether it is visible; _infoButton may be unassigned.
      var hasTooltipButtons = CreateTooltipContext().HasButtons();
      if (_infoButton != null) {
        _infoButton.enabled = hasTooltipButtons;
      }
      _infoButtonTransform.gameObject.SetActive(hasTooltipButtons);
    }

    public override void Clear() { }

    /// <summary>
    /// Clicks before Init are ignored, and the tooltip, anchored at the info button, opens only
    /// when the context has buttons.
    /// </summary>
    public void OnClicked() {
      if (Data == null) {
        return;
      }

      var context = CreateTooltipContext();
      if (context.HasButtons()) {
        var tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), _infoButtonTransform.position);
        tooltip.Init(context);
      }
    }

    CharacterTooltipContext CreateTooltipContext() {
      var context = CharacterTooltipContext.CreateDefault(Data.Ext.Character);
      context.SetHideAllDialogsOnAboutClan(false);
      return context;
    }
  }

  public class PortalLevelWinContainer : RatingTopCharacterContainer<PortalLevelWinContainer.RatingEntry, PortalLevelWinContainer.Extension> {
    public class Extension : RatingTopCharacterDataExtension {
      public int WinTime;
      /// <summary>
      /// For example, a ServerTime of 1000 and a WinTime of 940 give 60; a character with no win
      /// record has WinTime 0, so this equals ServerTime.
      /// </summary>
      public int SecondsAgo { get { return GameTime.ServerTime - WinTime; } }
    }

    public class RatingEntry : RatingTopCharacterEntry<Extension> {
      public RatingEntry(Extension extension) : base(extension) { }
      /// <summary>
      /// The rating is the win time, so sorting entries orders them by when they won.
      /// </summary>
      public override int GetRating() { return Ext.WinTime; }
    }

    public PortalLevelWinContainer(CharactersWithClansInfo characters, IList<LevelWinner> winners) : base(characters) {
      // ToDictionary throws if two winners share a GameId.
      var winsMap = winners.ToDictionary(winner => winner.GameId, winner => winner.WinTime);
      foreach (var charInfo in ExtensionsList) {
        // Characters with no matching winner get a WinTime of 0.
        charInfo.WinTime = winsMap.ContainsKey(charInfo.Character.Id) ? winsMap[charInfo.Character.Id] : 0;
      }
    }

    protected override void DefaultSort() {
      SortAscending(true, false);
    }

    protected override RatingEntry CreateRatingEntry(Extension extension) {
      return new RatingEntry(extension);
    }
  }

  public class PortalLevelWinsCarousel : BaseCarousel<PortalLevelWinContainer.RatingEntry, PortalLevelWinCarouselItem> { }

  public class PortalLevelWinsDialog : BaseDialog {
    [SerializeField] GameObject _waitingForResponse;
    [SerializeField] PortalLevelWinsCarousel _carousel;
    /// <summary>
    /// Set in OnDestroy so that a winners response arriving after the dialog is gone is ignored.
    /// </summary>
    bool _destroyed;

    public void Init(int level) {
      // The carousel stays empty and the waiting object stays visible until InitWinners runs.
      Main.Instance.Session.TravelMap.Portal.GetLevelWinners(level, InitWinners);
    }

    protected void OnDestroy() {
      _destroyed = true;
    }

    void InitWinners(PortalLevelWinContainer winners) {
      if (_destroyed) {
        return;
      }
      _waitingForResponse.SetActive(false);
      _carousel.Init(winners.GetRatingEntriesList(), null);
    }
  }
}
