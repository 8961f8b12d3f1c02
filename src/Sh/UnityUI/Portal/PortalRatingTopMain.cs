/*
 * Fills one top-rating row with a place, a character name and a clan. When no clan info exists, it
 * falls back to the localized empty-clan text and a null emblem. Init always hides the info
 * button. A click still opens a character tooltip at this object's position when the context has
 * buttons. A click before Init does nothing.
 */
using Scripts.UnityUI.Dialogs.Clans;
using Sh.ServerInteraction;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Portal {
  public class PortalRatingTopMain : MonoBehaviour {
    [SerializeField] Text _characterPlaceLabel;
    [SerializeField] Text _characterNameLabel;
    [SerializeField] Text _clanNameLabel;
    [SerializeField] RectTransform _clanEmblemTransform;
    [SerializeField] ClanEmblemView _clanEmblemViewPrefab;
    [SerializeField] GameObject _infoButton;
    const string EmptyClanIconColor = "#7d636c";
    Character _character;

    public void Init(int place, CharacterWithClanInfo character) {
      _character = character.Character;
      _characterPlaceLabel.text = StringUtils.FormatInt(place);
      _characterNameLabel.text = _character.Name;
      _clanNameLabel.text = character.HasClanInfo ? character.ClanInfo.Name : Localization.Get("LID.Clans.EmptyClan");
      // Each Init creates a new emblem instance under the emblem transform rather than reusing an
      // earlier one.
      Instantiate(_clanEmblemViewPrefab, _clanEmblemTransform, false).Init(character.HasClanInfo ? character.ClanInfo.Standard : null);
      _infoButton.SetActive(false);
    }

    public void OnClicked() {
      // _character is null until Init has run.
      if (_character == null) {
        return;
      }

      var context = CreateTooltipContext();
      if (context.HasButtons()) {
        // The tooltip is anchored at this row's own position rather than at the info button.
        var tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), transform.position);
        tooltip.Init(context);
      }
    }

    CharacterTooltipContext CreateTooltipContext() {
      var context = CharacterTooltipContext.CreateDefault(_character);
      context.SetHideAllDialogsOnAboutClan(false);
      return context;
    }
  }
}
