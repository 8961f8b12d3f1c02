/*
 * Keeps the queued-object providers that register and unregister here. It raises a change event
 * for them and exposes a single navigation provider.
 */
using System;
using Sh.UnityUI.Screens.MainScreenComponents;

namespace Sh.Location.QueuedObjectsManagement
{
    public interface ILocationObjectsQueue
    {
        /// <summary>
        /// Any of the providers has changed
        /// </summary>
        event Action ProvidersChanged;

        void RegisterProvider(IQueuedObjectsProvider provider);

        void UnregisterProvider(IQueuedObjectsProvider provider);

        IQueuedObjectNavigationProvider GetNavigationProvider();
    }
}
