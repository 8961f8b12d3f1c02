using Sh.Crusade;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.UnityUI;

namespace Sh.Crusade
{
    public class RequestCrusadeStateTask : LoadingBaseTask
    {
        protected override void Perform()
        {
            // Finished is called only on success. A refusal (an ERROR reply) and the error callback
            // leave the task unfinished, under the error's dialog, whose button reloads the game.
            CrusadeCommands.RequestState(r =>
            {
                if (r.Type == BaseResponse.Types.Type.ERROR)
                    return;
                Finished();
            },
            e => { });
        }
    }
}
