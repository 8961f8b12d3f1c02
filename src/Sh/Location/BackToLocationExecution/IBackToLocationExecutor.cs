/*
 * Collects back-to-location executions, tries to run them, and can clear or dispose them.
 */
namespace Sh.Location.BackToLocationExecution
{
    public interface IBackToLocationExecutor
    {
        void AddExecution(IBackToLocationExecution execution);

        void TryExecute();

        void Clear();

        void Dispose();
    }
}
