/*
 * Holds the two end points of a collection set, the end of card drops and the end of the whole
 * event, as flags plus server times. Enable derives both flags from the current server time
 * without raising events. Disable and SwitchOffDrop force the flags on and raise Finished or
 * DropFinished.
 */
using System;
using Sh.ServerInteraction;

namespace Sh.Collections
{
    public class CollectionSetTimeManager : ICollectionTimeManager
    {
        public event Action DropFinished;
        public event Action Finished;

        private bool _dropDisabled;
        private bool _finished;

        private int _endTime;
        private int _dropSwitchOffTimeOffset;

        public bool IsDropFinished()
        {
            return _dropDisabled;
        }

        public int GetFinishDropServerTime()
        {
            // Example: endTime 1000 with an offset of 100 gives 900. A server time of 950 then
            // means the drop is over but the event is not.
            return _endTime - _dropSwitchOffTimeOffset;
        }

        public bool IsEventFinished()
        {
            return _finished;
        }

        public int GetFullFinishServerTime()
        {
            return _endTime;
        }

        public void Enable(int endTime, int dropSwitchOffTimeOffset)
        {
            _endTime = endTime;
            _dropSwitchOffTimeOffset = dropSwitchOffTimeOffset;
            _finished = GameTime.ServerTime >= GetFullFinishServerTime();
            _dropDisabled = GameTime.ServerTime >= GetFinishDropServerTime();
        }

        public void Disable()
        {
            _finished = true;
            _dropDisabled = true;

            if (Finished != null)
            {
                Finished();
            }
        }

        public void SwitchOffDrop()
        {
            _dropDisabled = true;

            if (DropFinished != null)
            {
                DropFinished();
            }
        }
    }
}
