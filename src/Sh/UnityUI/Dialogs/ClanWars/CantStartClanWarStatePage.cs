/*
 * Shows the clan-war manager's localized reason why a war cannot start. It is chosen only when the
 * short info allows a start, no member waiting time is pending, and the player either lacks rights
 * or the manager itself refuses the start.
 */
using Sh.Clans.ClanWars;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.ClanWars
{
    public class CantStartClanWarStatePage : ClanWarStatePage
    {
        [SerializeField]
        private Text _text;

        public override void Refresh()
        {
            _text.text = _manager.CantStartReasonLocalizedText;
        }

        public override bool NeedBeShown(IClanWarsManager manager)
        {
            if (manager.ShortInfo.ClanWarCanBeStarted() == false)
            {
                return false;
            }

            if (manager.ClanMemberWaitingTime > 0)
            {
                return false;
            }

            // A player with rights who can start the war now gets a different page, so this one is
            // skipped.
            if (manager.PlayerHasRightsToChangeClanWar() && manager.ClanWarCanBeStarted() == true)
            {
                return false;
            }

            return true;
        }

        public void OnClick()
        {
            Main.Instance.GuiManager.ShowMessage(_manager.CantStartReasonLocalizedText);
        }
    }
}
