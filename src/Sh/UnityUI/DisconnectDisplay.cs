/*
 * Keeps a set of lost connection types. Every change to that set, or to the enabled flag,
 * recomputes IsShown and applies it to the indicator.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The "no connection" sign: shown while any of the connections that report here is lost and
    /// the display is enabled.
    /// </summary>
    public class DisconnectDisplay : MonoBehaviour, IDisconnectDisplay
    {
        [SerializeField] private GameObject _indicator;

        /// <summary>
        /// A set, so a type reported lost several times needs only one report that it is back.
        /// </summary>
        private readonly HashSet<DisconnectionDisplayType> _disconnected = new HashSet<DisconnectionDisplayType>();
        private bool _enabled = true;

        public bool IsShown
        {
            get { return _enabled && _disconnected.Count > 0; }
        }

        public void SetDisconnectionState(DisconnectionDisplayType type, bool disconnected)
        {
            if (disconnected)
            {
                _disconnected.Add(type);
            }
            else
            {
                _disconnected.Remove(type);
            }
            Refresh();
        }

        public void SetEnabled(bool value)
        {
            _enabled = value;
            Refresh();
        }

        public void ResetAll()
        {
            _disconnected.Clear();
            Refresh();
        }

        private void Refresh()
        {
            if (_indicator != null)
            {
                // The indicator may be unassigned. The state still updates, so IsShown stays
                // correct.
                _indicator.SetActive(IsShown);
            }
        }
    }
}
