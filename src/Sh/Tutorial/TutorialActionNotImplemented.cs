/*
 * An action with empty start and stop handlers that reports complete from the first check.
 */
namespace Sh.Tutorial
{
    public class TutorialActionNotImplemented : BaseTutorialAction
    {
        public TutorialActionNotImplemented()
        {
        }

        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        public override bool IsComplete()
        {
            return true;
        }
    }
}
