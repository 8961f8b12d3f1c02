using System;
using Sh.Settings;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Gemstones.ModificationGemstone
{
    /// <summary>
    /// What the modification gives: the gem's name in the colour of the rarity it rises to (none
    /// when it can't rise), and the button that starts the modification.
    /// </summary>
    public class NewGemstonePanel : MonoBehaviour
    {
        [SerializeField] private Text _name;
        [SerializeField] private Image _icon;
        [SerializeField] private Button _insertButton;

        public event Action OnInsertButtonClick;

        private void Awake()
        {
            _insertButton.onClick.AddListener(() =>
            {
                if (OnInsertButtonClick != null)
                {
                    OnInsertButtonClick();
                }
            });
        }

        public void Init(GemstoneData gemstone, Rarity? nextRarity)
        {
            _name.text = gemstone.Gemstone.GetName();
            _icon.sprite = gemstone.Gemstone.GetIcon();
            _insertButton.interactable = nextRarity.HasValue;
            if (nextRarity.HasValue)
            {
                _name.color = RarityColors.GetColor(nextRarity.Value);
                _icon.color = RarityColors.GetColor(nextRarity.Value);
            }
        }
    }
}
