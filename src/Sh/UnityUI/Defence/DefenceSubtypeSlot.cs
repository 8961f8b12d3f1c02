/*
 * A slot in a list of defence subtypes that shows the subtype's icon, marks it while it is applied
 * and reports clicks to its owner through the callback in Data. Init drops any previous subtype's
 * subscription before subscribing to the new one's applied-state event. OnDestroy removes that
 * subscription so the subtype no longer calls back into a destroyed slot.
 */
using System;
using Sh.Defence;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Defence
{
    public class DefenceSubtypeSlot : MonoBehaviour
    {
        public class Data
        {
            public readonly IDefenceSubtypeRecord DefenceSubtype;
            public readonly ArsenalRoom Room;
            /// <summary>
            /// Unlike the other fields this callback is not readonly; OnClick invokes it with the
            /// slot's subtype.
            /// </summary>
            public Action<IDefenceSubtypeRecord> SelectCallback;

            public Data(ArsenalRoom room, IDefenceSubtypeRecord defenceSubtype, Action<IDefenceSubtypeRecord> selectCallback)
            {
                Room = room;
                DefenceSubtype = defenceSubtype;
                SelectCallback = selectCallback;
            }
        }

        public int SubtypeId
        {
            get { return _data.DefenceSubtype.Id; }
        }
        [SerializeField]
        private float _selectedScale;
        [SerializeField]
        private float _normalScale;
        [SerializeField]
        private GameObject _arrow;
        [SerializeField]
        private GameObject _selectedMark;
        [SerializeField]
        private Image _frame;
        [SerializeField]
        private Image _icon;

        private Data _data;

        public void Init(Data data)
        {
            // Clear runs first so a reused slot stops listening to the subtype it showed before.
            Clear();
            _data = data;
            _data.DefenceSubtype.OnAppliedStateChanged += OnAppliedStateChanged;
            _selectedMark.SetActive(_data.DefenceSubtype.IsApplied);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(data.DefenceSubtype.Data.Icon);
        }

        /// <summary>
        /// Selection is shown only by uniform scale, separate from the mark, which tracks the
        /// applied state.
        /// </summary>
        public void SetSelected(bool value)
        {
            transform.localScale = !value ? new Vector3(_normalScale, _normalScale, _normalScale) : new Vector3(_selectedScale, _selectedScale, _selectedScale);
        }

        private void Clear()
        {
            if (_data == null)
                return;
            _data.DefenceSubtype.OnAppliedStateChanged -= OnAppliedStateChanged;;
            _data = null;
        }

        private void OnAppliedStateChanged()
        {
            _selectedMark.SetActive(_data.DefenceSubtype.IsApplied);
        }

        protected void OnDestroy()
        {
            Clear();
        }

        public void OnClick()
        {
            _data.SelectCallback.Invoke(_data.DefenceSubtype);
        }

        /// <summary>
        /// While the upgrade arrow is visible the applied mark is hidden even for an applied
        /// subtype. Turning the arrow off restores the mark from IsApplied.
        /// </summary>
        public void EnableUpgradeArrow(bool value)
        {
            _arrow.SetActive(value);
            _selectedMark.SetActive(_data.DefenceSubtype.IsApplied && !value);
        }
    }
}
