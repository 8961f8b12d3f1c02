/*
 * Swaps a button image between two sprites depending on whether the player is in a clan that is
 * currently fighting a clan war, setting it on enable and again on each short clan war state
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens
{
    public class ClanWarActionButtonIconSwitcher : MonoBehaviour
    {
        [SerializeField] private Sprite _hasClanWar;
        [SerializeField] private Sprite _noClanWar;
        [SerializeField] private Image _image;

        private void OnEnable()
        {
            RefreshButton();
            // Subscribing only while enabled, paired with the unsubscribe in OnDisable, keeps a
            // disabled button from being refreshed by the event.
            if (Main.Instance != null)
                Main.Instance.Session.ClanManager.ClanWars.Events.ShortClanWarStateChanged += RefreshButton;
        }
        
        private void OnDisable()
        {
            if (Main.Instance != null)
                Main.Instance.Session.ClanManager.ClanWars.Events.ShortClanWarStateChanged -= RefreshButton;
        }

        private void RefreshButton()
        {
            _image.sprite = HasFightingClanWar() ? _hasClanWar : _noClanWar;
        }
        
        private static bool HasFightingClanWar()
        {
            return Main.Instance.Session.ClanManager.IsPlayerInClan() && Main.Instance.Session.ClanManager.ClanWars.ShortInfo.IsFighting();
        }
    }
}
