/*
 * An action to run when returning to the location, with an integer priority.
 */
namespace Sh.Location.BackToLocationExecution
{
    public interface IBackToLocationExecution
    {
        void Execute();

        int GetPriority();
    }
}
