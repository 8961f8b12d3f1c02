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
            // Finished is called only on success. The error callback does nothing, so on failure
            // the task never finishes.
            CrusadeCommands.RequestState(r =>
            {
                Finished();
            },
            e => { });
        }
    }
}
