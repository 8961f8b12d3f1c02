using System;

namespace Sh.Collections
{
    /// <summary>
    /// The set's time: cards drop until the drop finish time, the event ends at the full finish time.
    /// </summary>
    public interface ICollectionTimeManager
    {
        event Action DropFinished;

        event Action Finished;

        bool IsDropFinished();

        int GetFinishDropServerTime();

        bool IsEventFinished();

        int GetFullFinishServerTime();
    }
}
