/*
 * Draws one point on the clan war map. Init stores the map info, the point, the sprite source and
 * the click handler, and sets the icon and the localized name. UpdateView then picks one of three
 * states: finished (the winner's flag and name, or a no-winner text), battles running (an
 * animation and "..."), or management (squads in the point out of the maximum slots). If the
 * point's battle state is finished while battles are still listed, a coroutine waits in server
 * time until the last battle should end and then redraws. Clicks reach the stored handler through
 * IMapPointConcreteView.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Clans;
using Sh.Clans.ClanWars;
using Sh.Clans.ClanWars.MapInfo;
using Sh.UI;
using Sh.UI.BattleMap;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {
public class ClanWarMapPointView : BaseMapPointView, IMapPointConcreteView {
    [SerializeField]
    private Image _icon;
    [SerializeField]
    private Text _label;
    [SerializeField] 
    private Text _nameLabel;
    [SerializeField]
    private GameObject _playerFlagObject;
    [SerializeField]
    private GameObject _playerGlowObject;
    [SerializeField]
    private GameObject _clanFlagObject;
    [SerializeField]
    private Scripts.UnityUI.Dialogs.Clans.ClanEmblemView _clanEmblem;
    [SerializeField]
    private GameObject _battleAnimation;

    private ClanWarMapInfo _clanWarMapInfo;
    private ClanWarMapManager _clanWarMapManager;
    private ClanWarPointInfo _point;
    private SpriteStorage _pointSpritesStorage;
    /// <summary>
    /// Remembered so that the redraw triggered by WaitForEndBattles keeps the same flag and icon
    /// state.
    /// </summary>
    private bool _isMySquadHere;

    private Action<ClanWarPointInfo> _clickHandler;

    private static readonly Color _yellow = "F8F672".HexToColor();

    public Image Icon { get { return _icon; } }
    public Vector2 IconOffset { get { return Vector2.zero; } }

    public void Init(ClanWarMapInfo clanWarMapInfo, ClanWarPointInfo point, SpriteStorage pointSprites, Action<ClanWarPointInfo> clickHandler) {
        // Sets the inherited _concreteView field to this instance.
        _concreteView = this;
        _clanWarMapInfo = clanWarMapInfo;
        _point = point;
        _pointSpritesStorage = pointSprites;
        _clickHandler = clickHandler;
        _icon.sprite = _pointSpritesStorage.GetSprite(_point.Icon);
        _nameLabel.text = Localization.Get(_point.PointName);
    }

    public void UpdateView(bool isMySquadHere) {
        _isMySquadHere = isMySquadHere;
        // Cancels any pending WaitForEndBattles, so only the wait started by the latest update can
        // redraw.
        StopAllCoroutines();
        if (_clanWarMapInfo.IsBattlesInPointFinished(_point.Id)) {
            ShowFinished(_isMySquadHere);
        } else {
            var battlesInPoint = _clanWarMapInfo.GetBattlesInPoint(_point.Id);
            if (battlesInPoint.Count > 0) {
                ShowBattles(_isMySquadHere);
                if (_point.BattleState != null && _point.BattleState.Finished) {
                    // The end time is the latest battle start plus the battle duration; starts at
                    // 100 and 160 with a duration of 300 give a redraw at server time 460.
                    StartCoroutine(WaitForEndBattles(battlesInPoint.Select(b => b.StartTime).Max()
                                                     + DataHelper.ClanWars.ClanWarBattleDuration));
                }
            } else {
                ShowManagement(_isMySquadHere);
            }
        }
    }

    private IEnumerator WaitForEndBattles(int battlesEndTime) {
        while (GameTime.ServerTime < battlesEndTime) {
            // Polls every half second instead of every frame.
            yield return new WaitForSeconds(0.5f);
        }
        UpdateView(_isMySquadHere);
    }

    private void ShowManagement(bool isMySquadHere) {
        _battleAnimation.SetActive(false);
        UpdateIconSize(isMySquadHere);
        _playerFlagObject.SetActive(isMySquadHere);
        _playerGlowObject.SetActive(isMySquadHere);
        _clanFlagObject.SetActive(false);
        var count = _point.MaxSlotsCount;
        int current;
        // While the map is being edited and an editable map exists, the count comes from that
        // editor map rather than the live map.
        if (_point.MapInfo.EditingNow && _point.MapInfo.EditorChanges.EditableMap != null) {
            current = _point.MapInfo.EditorChanges.EditableMap.GetSquadsInPoint(_point.Id).Count;
        } else {
            current = _point.MapInfo.GetSquadsInPoint(_point.Id).Count;
        }
        _label.text = $"{current}/{count}";
        // The label is yellow unless the slots are exactly filled: 2/3 shows yellow and 3/3 shows
        // white.
        _label.color = count != current ? _yellow : Color.white;
    }

    private void ShowBattles(bool isMySquadHere) {
        _battleAnimation.SetActive(true);
        UpdateIconSize(isMySquadHere);
        _playerFlagObject.SetActive(isMySquadHere);
        _playerGlowObject.SetActive(isMySquadHere);
        _clanFlagObject.SetActive(false);
        _label.text = "...";
        _label.color = Color.white;
    }

    private void ShowFinished(bool isMySquadHere) {
        _battleAnimation.SetActive(false);
        UpdateIconSize(isMySquadHere);
        _playerFlagObject.SetActive(isMySquadHere);
        _playerGlowObject.SetActive(false);
        // A winner id of 0 is treated as no winner.
        if (_point.BattleState != null && _point.BattleState.Winner != 0) {
            var clan = _clanWarMapInfo.Clans[_point.BattleState.Winner];
            _clanFlagObject.SetActive(true);
            _clanEmblem.Init(clan.Emblem);
            _label.text = clan.Name;
            var playerClan = Main.Instance.Session.ClanManager.GetPlayerClanSafe();
            // The label is yellow only when the winner is the player's own clan; it stays white
            // when the player has no clan.
            _label.color = playerClan == null || playerClan.Id != clan.Id ? Color.white : _yellow;
        } else {
            _clanFlagObject.SetActive(false);
            _label.text = Localization.Get("LID.ClanWar.MapUi.NoWinner");
            _label.color = Color.white;
        }
    }

    private void UpdateIconSize(bool scaled) {
        // Resetting to native size first stops the 1.2 scale from compounding across repeated
        // updates.
        _icon.SetNativeSize();
        
        if (scaled) {
            var rectTransform = _icon.rectTransform;
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rectTransform.rect.width*1.2f);
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rectTransform.rect.height*1.2f);
        }

    }

    void IMapPointConcreteView.HandleClick() {
        // With no handler set, clicks are ignored.
        if (_clickHandler != null) {
            _clickHandler(_point);
        }
    }

    bool IMapPointConcreteView.IsActive() {
        return gameObject.activeInHierarchy;
    }

    public RectTransform TitleTransform { get { return _label.rectTransform; } }
}
}
