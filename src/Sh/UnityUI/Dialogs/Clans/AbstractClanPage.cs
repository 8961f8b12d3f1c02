using Sh.Clans;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Clans
{
    /// <summary>
    /// One page of the clan dialog. The dialog opens it with the state it shows and closes it
    /// before switching; the player clan's changes reach it through RefreshClanData.
    /// </summary>
    public abstract class AbstractClanPage : MonoBehaviour
    {
        protected ClanDialogStateContext _context;

        protected abstract void Init();

        protected abstract void ClearPage();

        public void Open(ClanDialogStateContext context)
        {
            _context = context;
            gameObject.SetActive(true);
            Init();
        }

        public void Close()
        {
            if (_context != null)
            {
                ClearPage();
            }
            gameObject.SetActive(false);
        }

        public virtual void RefreshClanData(IClanDataFull clanData)
        {
        }
    }
}
