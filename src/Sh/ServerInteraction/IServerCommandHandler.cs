/*
 * Handles a server response, reports when handling is complete, and can abort.
 */
namespace Sh.ServerInteraction
{
    public interface IServerCommandHandler
    {
        void Handle(BaseResponse response);

        bool IsHandlingComplete();

        void Abort();
    }
}
