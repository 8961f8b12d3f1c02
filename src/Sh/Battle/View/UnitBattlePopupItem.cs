/*
 * Hosts one battle popup. Init lets the record build its content inside the container, and Done
 * fires once when the animator's first layer finishes its current state.
 */
using System;
using Sh.UnityUI.LocationObjectsElements;
using UnityEngine;

namespace Sh.Battle.View
{
    public class UnitBattlePopupItem : MonoBehaviour
    {
        public event Action<UnitBattlePopupItem> Done;

        [SerializeField]
        private Animator _animator;
        [SerializeField]
        private RectTransform _contentContainer;

        private IUnitBattlePopupRecord _record;
        private bool _done = false;

        public void Init(IUnitBattlePopupRecord record)
        {
            // Reset so that an item reused from a pool through Init can fire Done again.
            _done = false;
            _record = record;
            _record.CreateContent(_contentContainer);
        }

        public void SetSpeed(float value)
        {
            if (_animator != null)
            {
                _animator.speed = value;
            }
        }

        public void ReleaseContents()
        {
            if (_record != null)
            {
                _record.ReleaseContent();
            }
        }

        private void Update()
        {
            if (_done) { return; }
            // normalizedTime reaches 1 after one full play of the state; for example, 0.5 means
            // halfway.
            if (_animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f) { return; }

            _done = true;

            if (Done != null) { Done(this); }
        }

        private void OnDestroy()
        {
            // Drops all subscribers on destroy.
            Done = null;
        }
    }
}
