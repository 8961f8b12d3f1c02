using Sh.Crusade;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.UI;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Dialogs.Crusade.CreateSquad;
using Sh.UnityUI.Screens;
using Sh.Utils.Log;

namespace Sh.Crusade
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
            // a failed or refused start (an ERROR reply) does not replace it. Either leaves the
            // task unfinished, under the error's dialog, whose button reloads the game.
            CrusadeCommands.StartCrusade(_squad, 
                r =>
                {
                    if (r.Type == BaseResponse.Types.Type.ERROR)
                        return;
                    Main.Instance.Session.CrusadeManager.PreviousSquad.SaveSquads(_squad.Units);
                    Finished();
                }, 
                r => { });

        }
    }
}
