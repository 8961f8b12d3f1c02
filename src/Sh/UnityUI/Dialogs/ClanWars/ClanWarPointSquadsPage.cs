/*
 * Lets the user step through the clans at one clan-war point and see each clan's squads in a
 * carousel. Init stores the point, reads its clans and selects the player's clan. Refresh re-reads
 * the clans, updates the current, previous and next emblems, and rebuilds carousel items from that
 * clan's squads in slot order. The left and right buttons move the index with wrap-around, clear
 * the shared units pool and refresh again. Refresh dereferences the point and the clan list, so
 * Init must run first.
 */
using System.Collections.Generic;
using System.Linq;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.Clans;
using Sh.Clans.ClanWars;
using Sh.ServerInteraction;
using Sh.UnityUI.Dialogs.ClanWars.Squads;

using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.ClanWars
{
    public class ClanWarPointSquadsPage : ClanWarPointDialog.ClanWarPointPage
    {
        [SerializeField] private Text _headerText;

        [SerializeField] private ClanItem _headerClanEmblem;

        [SerializeField] private ClanItem _leftClanEmblem;

        [SerializeField] private ClanItem _rightClanEmblem;

        [SerializeField] private ClanWarSquadsCarousel _carousel;
        /// <summary>
        /// Source of both the clan list and the squads; set only in Init.
        /// </summary>
        private ClanWarPointInfo _currentPoint;

        private IList<IClanData> _clans;
        /// <summary>
        /// Index into _clans, kept in the range 0 to Count-1, or 0 when the list is empty.
        /// </summary>
        private int _currentClan;

        /// <summary>
        /// Created on the first Refresh and passed to every carousel item. It is cleared on each
        /// clan switch and on destroy.
        /// </summary>
        private UnitsPool _unitsPool;

        public override ClanWarPointDialog.ClanWarPointPageType PageType
        {
            get { return ClanWarPointDialog.ClanWarPointPageType.Squads; }
        }

        private IClanData CurrentClan
        {
            get
            {
                return _clans == null || _clans.Count == 0
                    ? null
                    : _clans[_currentClan];
            }
        }

        /// <summary>
        /// Wraps to the first clan. With 3 clans and index 2 it returns _clans[0]; with a single
        /// clan it returns the current clan itself.
        /// </summary>
        private IClanData NextClan
        {
            get
            {
                if (_clans == null || _clans.Count == 0)
                {
                    return null;
                }

                return _currentClan + 1 < _clans.Count
                    ? _clans[_currentClan + 1]
                    : _clans[0];
            }
        }

        /// <summary>
        /// Wraps to the last clan: with 3 clans and index 0 it returns _clans[2].
        /// </summary>
        private IClanData PreviousClan
        {
            get
            {
                if (_clans == null || _clans.Count == 0)
                {
                    return null;
                }

                return _currentClan - 1 >= 0
                    ? _clans[_currentClan - 1]
                    : _clans[_clans.Count - 1];
            }
        }

        public override void Init(ClanWarPointInfo info, Sh.Clans.ClanWars.MapInfo.ClanWarMapManager manager)
        {
            _currentPoint = info;
            _clans = _currentPoint.GetClans();

            FindOurClan();
        }

        /// <summary>
        /// Falls back to index 0 when the player's clan is not among the point's clans.
        /// </summary>
        private void FindOurClan()
        {
            _currentClan = 0;
            if (_clans.Count == 0)
            {
                return;
            }

            for (var i = 0; i < _clans.Count; i++)
            {
                if (_clans[i].Id == Main.Instance.Session.ClanManager.GetPlayerClanSafe().Id)
                {
                    _currentClan = i;
                    break;
                }
            }
        }

        public override void Refresh()
        {
            // The index is only re-picked when the list was empty before or has shrunk below it,
            // so a refresh otherwise keeps whichever clan the user is browsing.
            var clansWasEmpty = _clans.Count == 0;
            _clans = _currentPoint.GetClans();
            // Example: index 3 after the list shrinks to 2 clans fails the bounds check, so the
            // player's clan is looked up again.
            if (clansWasEmpty || _currentClan >= _clans.Count)
            {
                FindOurClan();
            }

            if (_unitsPool == null)
            {
                _unitsPool = new UnitsPool();
            }

            RefreshClanViews();

            // CurrentClan is null only when the point has no clans, and then the carousel is
            // emptied.
            if (CurrentClan == null)
            {
                _carousel.Clear();
                return;
            }

            var ourSquads = new List<IClanWarSquadCarouselItemInfo>();
            var squads = _currentPoint.GetUnitsForClan(CurrentClan.Id).ToList();
            // Items follow ascending SlotIndex, but each item receives its position s in the
            // sorted list, not SlotIndex itself.
            squads.Sort((s1, s2) => s1.SlotIndex.CompareTo(s2.SlotIndex));
            for (var s = 0; s < squads.Count; s++)
            {
                var squad = squads[s];
                // While the point's squads are dirty, every squad is skipped and the carousel
                // receives an empty list.
                if (squad != null && !_currentPoint.IsSquadsDirty)
                {
                    var info = new ClanWarSquadCarouselItemInfo(
                        true,
                        s,
                        _currentPoint.GetMaxUnitsInSquad(),
                        _currentPoint.MaxSlotsCount,
                        _currentPoint.CheckOnlyLocationRestrictions(),
                        false,
                        false,
                        false,
                        true,
                        _unitsPool);

                    info.SetUnits(squad.Player, squad.UnitsList);
                    ourSquads.Add(info);
                }
            }

            _carousel.RefreshWithNewData(ourSquads, CarouselRefreshStrategy.RememberRectIndex);
        }

        /// <summary>
        /// SetClan hides any emblem whose clan is null; the rest labels the player's own clan
        /// differently from other clans.
        /// </summary>
        private void RefreshClanViews()
        {
            _headerClanEmblem.SetClan(CurrentClan);
            _leftClanEmblem.SetClan(PreviousClan);
            _rightClanEmblem.SetClan(NextClan);

            var playerClan = Main.Instance.Session.ClanManager.GetPlayerClan();
            if (CurrentClan != null)
            {
                // For the player's own clan this hides both the header emblem and its name text;
                // the name is still written for when it is shown again.
                _headerClanEmblem.SetEmblemActive(CurrentClan.Id != playerClan.Id);
                _headerClanEmblem.SetClanName(CurrentClan.Name);

                var headerText = CurrentClan.Id == playerClan.Id
                    ? Localization.Get("LID.ClanWarPointSquadsPage.YourClanSquads")
                    : Localization.Get("LID.ClanWarPointSquadsPage.ClanSquads");
                _headerText.text = headerText;
            }
            else
            {
                _headerText.text = string.Empty;
            }

            // A side emblem that points at the player's clan shows a "your clan" label instead of
            // the clan name set by SetClan.
            if (PreviousClan != null && PreviousClan.Id == playerClan.Id)
            {
                _leftClanEmblem.SetClanName(Localization.Get("LID.ClanWarPointSquadsPage.YourClan"));
            }

            if (NextClan != null && NextClan.Id == playerClan.Id)
            {
                _rightClanEmblem.SetClanName(Localization.Get("LID.ClanWarPointSquadsPage.YourClan"));
            }
        }

        public void OnLeftClanButtonClick()
        {
            SwitchClan(false);
        }

        public void OnRightClanButtonClick()
        {
            SwitchClan(true);
        }

        /// <summary>
        /// The index wraps both ways. With 3 clans, forward from 2 gives 3, which becomes 0; back
        /// from 0 gives -1, which becomes 2.
        /// </summary>
        private void SwitchClan(bool forward)
        {
            _currentClan += forward ? 1 : -1;
            if (_clans == null || _clans.Count == 0)
            {
                _currentClan = 0;
            }
            else if (_currentClan < 0)
            {
                _currentClan = _clans.Count - 1;
            }
            else if (_currentClan >= _clans.Count)
            {
                _currentClan = 0;
            }

            if (_unitsPool != null)
            {
                // The pool is emptied before Refresh rebuilds the carousel for the newly selected
                // clan.
                _unitsPool.Clear();
            }

            Refresh();
        }

        private void OnDestroy()
        {
            if (_unitsPool != null)
            {
                _unitsPool.Clear();
            }
        }

        [System.Serializable]
        private class ClanItem
        {
            [SerializeField] public Text ClanName;
            [SerializeField] public ClanEmblemView ClanEmblem;
            [SerializeField] public GameObject Container;

            internal void SetClan(IClanData clan)
            {
                if (clan == null)
                {
                    Container.SetActive(false);
                    ClanName.gameObject.SetActive(false);
                    return;
                }

                Container.SetActive(true);
                ClanName.gameObject.SetActive(true);
                ClanEmblem.Init(clan.Emblem);
                ClanName.text = clan.Name;
            }

            internal void SetClanName(string text)
            {
                ClanName.text = text;
            }

            /// <summary>
            /// Toggles the emblem and the name together and leaves Container unchanged.
            /// </summary>
            internal void SetEmblemActive(bool isActive)
            {
                ClanEmblem.gameObject.SetActive(isActive);
                ClanName.gameObject.SetActive(isActive);
            }
        }
    }
}
