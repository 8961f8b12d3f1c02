using Sh.Settings;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Craft
{
    /// <summary>
    /// One rarity slot of the craft dialog: coloured by its rarity, greyed when that rarity can't
    /// be chosen, marked when chosen; a click on an available slot reports its rarity.
    /// </summary>
    public class SelectCraftElement : MonoBehaviour
    {
        public const float SmallFlashScale = 0.6f;

        [SerializeField] private Image _background;
        [SerializeField] private GameObject _checkMark;
        [SerializeField] private Button _button;

        private Rarity _rarity;
        private bool _isAvailable;
        private OnClickDelegate _onClick;

        public delegate void OnClickDelegate(Rarity rarity);

        public void Init(Rarity rarity, bool isAvailable, OnClickDelegate onClick, float flashScale)
        {
            _rarity = rarity;
            _isAvailable = isAvailable;
            _onClick = onClick;
            _background.color = RarityColors.GetColor(rarity, SlotColorType.Reward);
            Desaturation.SetDesaturated(gameObject, !isAvailable);
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(OnClicked);
        }

        public Rarity GetRarity()
        {
            return _rarity;
        }

        public void SetChecked(bool isChecked)
        {
            _checkMark.SetActive(isChecked);
        }

        private void OnClicked()
        {
            if (_isAvailable && _onClick != null)
            {
                _onClick(_rarity);
            }
        }
    }
}
