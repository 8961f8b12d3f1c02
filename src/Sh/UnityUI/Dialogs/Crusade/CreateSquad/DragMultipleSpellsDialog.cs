using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
    /// <summary>
    /// Asks how many copies of a dragged spell stack to place: from one up to the given maximum,
    /// starting at the maximum; OK hands the count on and closes.
    /// </summary>
    public class DragMultipleSpellsDialog : BaseDialog
    {
        [SerializeField] private Text _name;
        [SerializeField] private Text _countLabel;
        [SerializeField] private Slider _slider;

        private int _count;
        private int _maxCount;
        private Action<int> _onSelected;

        public void Init(Settings.Spell spell, int stackCount, int maxCount, Action<int> onSelected)
        {
            _name.text = Localization.Get(spell.Name) + " x" + stackCount;
            _maxCount = maxCount;
            _onSelected = onSelected;
            _slider.minValue = 1;
            _slider.maxValue = maxCount;
            SetCount(maxCount);
        }

        public void OnSliderChanged(float value)
        {
            SetCount(Mathf.RoundToInt(value));
        }

        public void OnPlusClicked()
        {
            SetCount(_count + 1);
        }

        public void OnMinusClicked()
        {
            SetCount(_count - 1);
        }

        public void OnOkClicked()
        {
            Hide(false);
            _onSelected(_count);
        }

        private void SetCount(int count)
        {
            _count = Mathf.Clamp(count, 1, _maxCount);
            _slider.value = _count;
            _countLabel.text = _count + "/" + _maxCount;
        }
    }
}
