using System;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars.Components
{
    /// <summary>
    /// Menu of an editable squad card: withdraw the squad from its slot, or start moving it to
    /// another slot.
    /// </summary>
    public class ClanWarSquadEditTooltip : BaseTooltip
    {
        private int _slotIndex;
        private Action<int> _onExtract;
        private Action<int> _onReplace;

        public void Init(int slotIndex, Action<int> onExtract, Action<int> onReplace)
        {
            _slotIndex = slotIndex;
            _onExtract = onExtract;
            _onReplace = onReplace;
        }

        public void OnExtractClick()
        {
            Hide();
            if (_onExtract != null)
            {
                _onExtract(_slotIndex);
            }
        }

        public void OnReplaceClick()
        {
            Hide();
            if (_onReplace != null)
            {
                _onReplace(_slotIndex);
            }
        }
    }
}
