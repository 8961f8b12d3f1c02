using System;
using System.Collections;

namespace Sh.Loading
{
    /// <summary>
    /// A load that runs as a coroutine on Main: Start begins it, the finished callback comes once
    /// it is done, progress goes from 0 to 1 on the way. Abort stops it without a callback.
    /// </summary>
    public abstract class LoadingTask
    {
        private UnityEngine.Coroutine _routine;

        public void Start(Action onFinished, Action<float> onProgress)
        {
            _routine = Main.Instance.StartCoroutine(Run(onFinished, onProgress));
        }

        public void Abort()
        {
            if (_routine != null)
            {
                Main.Instance.StopCoroutine(_routine);
                _routine = null;
            }
            OnAbort();
        }

        private IEnumerator Run(Action onFinished, Action<float> onProgress)
        {
            yield return Load(onProgress);
            _routine = null;
            if (onProgress != null)
            {
                onProgress(1f);
            }
            onFinished();
        }

        protected abstract IEnumerator Load(Action<float> onProgress);

        protected virtual void OnAbort()
        {
        }
    }
}
