namespace Sh
{
    /// <summary>
    /// Loading step that settles the player's consent to the collection of statistics; until it
    /// has run, no statistics are sent. This platform asks no consent of its own.
    /// </summary>
    public class CheckGDPRTask : LoadingBaseTask
    {
        public static bool IsFinished { get; private set; }

        protected override void Perform()
        {
            IsFinished = true;
            Finished();
        }
    }
}
