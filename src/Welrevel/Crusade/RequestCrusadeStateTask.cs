using Welrevel.Crusade;
using Welrevel.ServerInteraction;
using Welrevel.ServerInteraction.Commands;
using Welrevel.UnityUI;

namespace Welrevel.Crusade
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
