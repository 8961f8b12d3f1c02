/*
 * Fills an offer button from the first offer returned for the dialog each time the object is
 * enabled, or hides the object when there are none. Offers that are not one-shot get a countdown
 * timer, and the screen icon loads behind a throbber. Offers that need a clan emblem get an emblem
 * view, rebuilt whenever the player's clan changes or the player joins or leaves one.
 */
using System.Linq;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.ResourceLoading.Icons;
using static Sh.ServerInteraction.ClanInfo.Types;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens
{
    public class OfferButtonIconSwitcher : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private GameObject _throbber;
        [SerializeField] private Timer _timer;
            
        [SerializeField] private RectTransform _clanEmblemContainer;
        [SerializeField] private ClanEmblemView _emblemPrefab;
        
        private Sh.Offers.IOfferPageContent _currentOffer;
        private ClanEmblemView _emblemView;
        
        private void OnEnable()
        {         
            Init();  
        }
        
        private void Init()
        {
            // Only the first offer is used; with none, the object deactivates and is filled again
            // only when something re-enables it.
            var offers = Main.Instance.Session.Offers.GetOffersForDialog();
            if (offers.Count == 0)
            {
                gameObject.SetActive(false);
                return;
            }

            _currentOffer = offers.First();
            
            _clanEmblemContainer.gameObject.SetActive(_currentOffer.NeedShowClanEmblem());
            
            if (_currentOffer.IsOneShot())
                _timer.gameObject.SetActive(false);
            else
            {
                _timer.gameObject.SetActive(true);
                // The timer is given the time left, as the offer's dead time minus the current
                // server time.
                _timer.Init(_currentOffer.GetDeadTime() - GameTime.ServerTime);
            }

            _throbber.SetActive(true);
            RawIconLoader rawIconLoader = GetComponent<RawIconLoader>();
            // Reuses an existing RawIconLoader or adds one the first time.
            if (rawIconLoader == null) rawIconLoader = gameObject.AddComponent<RawIconLoader>();
            // The icon stays hidden behind the throbber until the load callback shows it at native
            // size.
            _icon.gameObject.SetActive(false);
            rawIconLoader.Load(_icon, () =>
            {
                _icon.gameObject.SetActive(true);
                _throbber.SetActive(false);
                _icon.SetNativeSize();
            }, _currentOffer.GetScreenIcon());
            
            if (_currentOffer.NeedShowClanEmblem())
            {
                // These handlers are subscribed on every enable and removed again on disable.
                Main.Instance.Session.ClanManager.EventDispatcher.PlayerClanChanged += RefreshEmblem;
                Main.Instance.Session.ClanManager.EventDispatcher.PlayerEntersOrLeavesClan += RefreshEmblem;
                _clanEmblemContainer.gameObject.SetActive(true);
                RefreshEmblem();
            }
        }

        private void RefreshEmblem()
        {
            // Each refresh replaces the previously instantiated emblem in the container.
            if (_emblemView != null)
                Destroy(_emblemView.gameObject);
            var emblemView = Instantiate(_emblemPrefab, _clanEmblemContainer);
            _emblemView = emblemView;
            if (Main.Instance.Session.ClanManager.IsPlayerInClan())
                emblemView.Init(Main.Instance.Session.ClanManager.GetPlayerClan().Emblem);
            else
                emblemView.Init(new ClanEmblem(_backId:1, _frameId:3, _iconId:11, _iconColorId:102));
        }

        /// <summary>
        /// Runs for every offer, even when nothing was subscribed; removing a handler that is not
        /// attached to a C# event has no effect.
        /// </summary>
        private void OnDisable()
        {
            Main.Instance.Session.ClanManager.EventDispatcher.PlayerClanChanged -= RefreshEmblem;
            Main.Instance.Session.ClanManager.EventDispatcher.PlayerEntersOrLeavesClan -= RefreshEmblem;
        }

        private void OnDestroy()
        {
            // _currentOffer stays null when no enable ever found an offer, and in that case no
            // handlers were added.
            if (_currentOffer == null)
                return;
            
            if (_currentOffer.NeedShowClanEmblem())
            {
                Main.Instance.Session.ClanManager.EventDispatcher.PlayerClanChanged -= RefreshEmblem;
                Main.Instance.Session.ClanManager.EventDispatcher.PlayerEntersOrLeavesClan -= RefreshEmblem;
            }
        }
    }
}
