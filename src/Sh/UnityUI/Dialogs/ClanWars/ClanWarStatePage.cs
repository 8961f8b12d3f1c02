/*
 * Base class for clan-war state pages. Init stores the manager for subclasses and refreshes at
 * once, and NeedBeShown decides whether a page applies to a given manager.
 */
using Sh.Clans.ClanWars;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars
{
    public abstract class ClanWarStatePage : MonoBehaviour
    {
        protected IClanWarsManager _manager;

        public virtual void Init(IClanWarsManager manager)
        {
            _manager = manager;
            Refresh();
        }

        public abstract void Refresh();

        public abstract bool NeedBeShown(IClanWarsManager manager);
    }
}
