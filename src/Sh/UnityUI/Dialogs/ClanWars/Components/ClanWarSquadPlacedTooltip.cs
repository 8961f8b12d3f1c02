using System;

namespace Sh.UnityUI.Dialogs.ClanWars.Components
{
    /// <summary>
    /// Menu of a placed squad card: take the squad back from the point.
    /// </summary>
    public class ClanWarSquadPlacedTooltip : BaseTooltip
    {
        private Action _onRemove;

        public void Init(Action onRemove)
        {
            _onRemove = onRemove;
        }

        public void OnRemoveClick()
        {
            Hide();
            if (_onRemove != null)
            {
                _onRemove();
            }
        }
    }
}
