/*
 * Shows a travel-map point that holds a PvP opponent. Init stores the screen, the point and the
 * zone. It then fills the level and name texts from the session's PvP point for this point id, or
 * hides the object when there is no PvP point there. On a click, if the point is available, it
 * opens a tooltip with its throbber running. The tooltip is filled from the screen's cached
 * opponent info, or a request is sent when nothing is cached. Refresh later rewrites the texts
 * from such a response.
 */
using System.Collections.Generic;
using Sh.Quests;
using Sh.Restrictions.Context;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.UnityUI.Screens.BattleMap;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI.BattleMap
{

    public class TravelPointPvpView : TravelPointConcreteView {

        [SerializeField]
        private Text _levelText;
        [SerializeField]
        private Text _nickName;

        private Sh.UnityUI.Screens.BattleMapScreen _baseScreen;
        private Settings.TravelPoint _travelPoint;
        private int _currentZoneId;

        public TravelPointPvpView(){}

        private bool IsPvp() {
            return Main.Instance.Session.TravelMap.PvP.HasPvpPointByTravelPointId(_travelPoint.Id);
        }

        public void Init(TravelPointView baseView, UnityUI.Screens.BattleMapScreen baseScreen, Settings.TravelPoint travelPoint, int zoneId) {
            Init(baseView);

            _baseScreen = baseScreen;
            _travelPoint = travelPoint;
            _currentZoneId = zoneId;

            // IsPvp reads _travelPoint, so the fields must be assigned first. When there is no PvP
            // point, the view is deactivated instead of being shown with empty texts.
            if(IsPvp()) {
                ServerInteraction.TravelMapResponse.Types.PvpPoint p = this.GetPvpPoint();
                _levelText.text = p.Opponent.Character.Level.ToString();
                _nickName.text = p.Opponent.Character.Name;
            }
            else {
                this.gameObject.SetActive(false);
            }
        }

        public override ICollection<TravelPoint.Types.Way> WaysList {
            get { return _travelPoint.WaysList; }
        }

        public override bool IsComplete() {
            // A PvP point never reports complete, so TravelPointView.CreateWaypoints draws its
            // ways with the closed-waypoint material.
            return false;
        }

        public override void HandleClick() {
            // If the travel map reports the point unavailable, the method returns without showing
            // a tooltip or sending a request.
            if(!Main.Instance.Session.TravelMap.IsTravelPointAvailable(_travelPoint, true)) {
                return;
            }

            PvpTravelPointTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<PvpTravelPointTooltip>(_baseScreen, this.transform.parent.position);
            tooltip.Init(_baseScreen);
            tooltip.SetThrobberState(true);
            tooltip.WaitingPointId = _travelPoint.Id;

            // On a cache hit the tooltip is filled at once. On a miss it stays waiting on
            // WaitingPointId while the request goes out.
            ServerInteraction.PvpPointInfoResponse resp = _baseScreen.GetCachedPvpInfo(_travelPoint.Id);
            if(resp != null) {
                tooltip.RefreshInfo(resp, this._currentZoneId);
            }
            else {
                TravelMapCommand.SendOpponentInfoRequest(_travelPoint.Id);
            }
        }

        public override RectTransform TitleTransform {
            get { return _nickName.transform.parent as RectTransform; }
        }

        public void Refresh(ServerInteraction.PvpPointInfoResponse response) {
            // A null response leaves the current texts unchanged.
            if(response ==null) {
                return;
            }

            // These values come from CharacterWithClanInfo, while Init reads the session
            // PvpPoint's Opponent.
            _levelText.text = response.PvpPointInfo.CharacterWithClanInfo.Character.Level.ToString();
            _nickName.text = response.PvpPointInfo.CharacterWithClanInfo.Character.Name;

        }

        private ServerInteraction.TravelMapResponse.Types.PvpPoint GetPvpPoint() {
            return Main.Instance.Session.TravelMap.PvP.GetPvpPointByTravelPointId(_travelPoint.Id);
        }

    }
}
