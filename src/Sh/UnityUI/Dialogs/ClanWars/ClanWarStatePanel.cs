using System.Collections.Generic;
using Sh.Clans.ClanWars;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars
{
    /// <summary>
    /// The state part of the clan war dialog: of its pages, the first whose NeedBeShown holds for
    /// the manager is shown and refreshed, the others are hidden.
    /// </summary>
    public class ClanWarStatePanel : MonoBehaviour
    {
        [SerializeField]
        private List<ClanWarStatePage> _pages = new List<ClanWarStatePage>();

        private IClanWarsManager _manager;

        public void Init(IClanWarsManager manager)
        {
            _manager = manager;
            foreach (ClanWarStatePage page in _pages)
            {
                page.Init(manager);
            }
            Refresh();
        }

        public void Refresh()
        {
            bool shown = false;
            foreach (ClanWarStatePage page in _pages)
            {
                bool show = !shown && page.NeedBeShown(_manager);
                page.gameObject.SetActive(show);
                if (show)
                {
                    page.Refresh();
                    shown = true;
                }
            }
        }
    }
}
