namespace Sh.Utils.ErrorHandling
{
    /// <summary>
    /// Shows the game's log messages on screen.
    /// </summary>
    public interface ILoggerToUi
    {
        void Log(LogMessage message);
    }

    /// <summary>
    /// Shows nothing.
    /// </summary>
    public class EmptyLoggerToUi : ILoggerToUi
    {
        public void Log(LogMessage message)
        {
        }
    }
}
