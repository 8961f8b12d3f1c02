using Sh.Portal;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Portal
{
    public class PortalLevelsCarousel : BaseCarousel<PortalLevel, PortalLevelSlot>
    {
    }

    /// <summary>
    /// The portal event: its levels (a click opens a level's travel info), the three leaders of
    /// its farmers top, the player's portal resource and the time the event has left. Redrawn
    /// whenever the portal's state changes while open.
    /// </summary>
    public class PortalDialog : BaseDialog
    {
        [SerializeField] private PortalLevelsCarousel _levels;
        [SerializeField] private PortalRatingTopMain[] _leaders;
        [SerializeField] private Text _resourceValue;
        [SerializeField] private Timer _timeLeft;

        private PortalController _portal;

        protected void Start()
        {
            _portal = Main.Instance.Session.TravelMap.Portal;
            _portal.OnStateChanged += Refresh;
            Refresh();
        }

        protected void OnDestroy()
        {
            if (_portal != null)
            {
                _portal.OnStateChanged -= Refresh;
            }
        }

        private void Refresh()
        {
            _levels.RefreshWithNewData(_portal.GetLevels());
            var winners = _portal.GetRatingTopWinners();
            for (int i = 0; i < _leaders.Length; i++)
            {
                _leaders[i].gameObject.SetActive(i < winners.Count);
                if (i < winners.Count)
                {
                    _leaders[i].Init(i + 1, winners[i]);
                }
            }
            _resourceValue.text = StringUtils.FormatInt(_portal.GetLocationPortalResourceValue());
            _timeLeft.Init(_portal.GetEventTimeLeft());
        }
    }
}
