using Welrevel.Crusade;
using Welrevel.ServerInteraction;
using Welrevel.ServerInteraction.Commands;
using Welrevel.UI;
using Welrevel.UnityUI.Dialogs;
using Welrevel.UnityUI.Dialogs.Crusade.CreateSquad;
using Welrevel.UnityUI.Screens;
using Welrevel.UnityUI.Screens.Crusade;
using Welrevel.UnityUI.Screens.Raid;
using Welrevel.Utils.Log;
using Welrevel.Utils.Network;

namespace Welrevel.Crusade
{
    public class StartCrusadeTask : LoadingBaseTask
    {
        private readonly CreateCrusadeSquadBuilder _squad;

        public StartCrusadeTask(CreateCrusadeSquadBuilder squad)
        {
            _squad = squad;
        }

        protected override void Perform()
        {
            // The squad is saved as the previous squad only after the server accepts the start, so
            // a failed start does not replace it. Failure leaves the task unfinished.
            CrusadeCommands.StartCrusade(_squad, 
                r =>
                {
                    Main.Instance.Session.CrusadeManager.PreviousSquad.SaveSquads(_squad.Units);
                    Finished();
                }, 
                r => { });

        }
    }
}
