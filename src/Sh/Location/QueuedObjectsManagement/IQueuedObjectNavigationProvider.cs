/*
 * Drives the bubble for queued objects: whether it is active, where it sits, what it displays
 * through the given icon, and at what priority.
 */
using Sh.UnityUI.Screens.MainScreenComponents;
using UnityEngine;

namespace Sh.Location.QueuedObjectsManagement
{
    public interface IQueuedObjectNavigationProvider
    {
        bool IsActive();
        Vector3 GetBubblePosition();
        void DisplayInBubble(IQueuedObjectIcon queuedObjectsObserver);
        QueuedObjectsProviderPriority GetBubblePriority();
    }
}
