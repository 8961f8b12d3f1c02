using System;
using System.Collections;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    /// <summary>
    /// One step of a loading sequence. Perform starts the work; the task calls Finished once the
    /// work is done, possibly frames later, and the sequence moves on to its next task.
    /// </summary>
    public abstract class LoadingBaseTask
    {
        private Action<LoadingBaseTask> _onFinished;
        private Action<float> _onProgress;

        private bool _finished;

        public void Run(Action<LoadingBaseTask> onFinished, Action<float> onProgress)
        {
            _onFinished = onFinished;
            _onProgress = onProgress;
            _finished = false;
            Logger.Log("LoadingTask.Start: " + GetType().Name);
            ErrorHandler.Instance.GetState().EnterLoadingTask(this);
            Perform();
        }

        protected abstract void Perform();

        protected void Finished()
        {
            if (_finished)
            {
                Logger.Warning("LoadingTask.Finished called twice: " + GetType().Name);
                return;
            }

            _finished = true;
            ErrorHandler.Instance.GetState().ExitLoadingTask(this);
            Logger.Log("LoadingTask.Finished: " + GetType().Name);
            _onFinished?.Invoke(this);
        }

        /// <summary>
        /// The task's own progress, from 0 to 1.
        /// </summary>
        protected void SetProgress(float value)
        {
            _onProgress?.Invoke(value);
        }

        protected Coroutine StartCoroutine(IEnumerator routine)
        {
            return Main.Instance.StartCoroutine(routine);
        }
    }
}
