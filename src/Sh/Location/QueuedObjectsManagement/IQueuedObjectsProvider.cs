/*
 * A source of queued objects with a priority, a visibility flag and a position shift that can be
 * read and set. It signals changes through ProviderChanged and supplies its own navigation
 * provider.
 */
using System;
using UnityEngine;

namespace Sh.Location.QueuedObjectsManagement
{
    public interface IQueuedObjectsProvider
    {
        event Action ProviderChanged;
        QueuedObjectsProviderPriority GetPriority();
        Vector3 GetShift();
        bool Visible();

        void SetShift(Vector3 shiftPosition);

        IQueuedObjectNavigationProvider GetNavigationProvider();
    }
}
