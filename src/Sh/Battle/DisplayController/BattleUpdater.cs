/*
 * A Unity component that forwards its FixedUpdate and Update calls, with the fixed and frame
 * deltas, to callbacks set by Init; until Init runs, both calls do nothing.
 */
using System;
using UnityEngine;

namespace Sh.Battle.DisplayController
{
    public class BattleUpdater : MonoBehaviour
    {
        private Action<float> _onFixedUpdate;
        private Action<float> _onUpdate;

        /// <summary>
        /// Calling this again replaces both callbacks.
        /// </summary>
        public void Init(Action<float> onFixedUpdate, Action<float> onUpdate)
        {
            _onFixedUpdate = onFixedUpdate;
            _onUpdate = onUpdate;
        }

        protected void FixedUpdate()
        {
            if (_onFixedUpdate != null)
            {
                _onFixedUpdate(Time.fixedDeltaTime);
            }
        }

        protected void Update()
        {
            if (_onUpdate != null)
            {
                _onUpdate(Time.deltaTime);
            }
        }
    }
}
