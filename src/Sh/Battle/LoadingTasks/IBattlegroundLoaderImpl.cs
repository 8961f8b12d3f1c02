using System;
using UnityEngine;

namespace Sh.Battle.LoadingTasks
{
    /// <summary>
    /// Loads a battle's background: onLoaded gets the loaded object, onProgress the progress
    /// (0..1); Abort drops a load in flight.
    /// </summary>
    public interface IBattlegroundLoaderImpl
    {
        void StartLoading(Action<GameObject> onLoaded, Action<float> onProgress);
        void Abort();
    }
}
