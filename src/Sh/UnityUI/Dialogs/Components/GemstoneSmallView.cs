/*
 * Shows one gemstone as a small clickable icon. Init sets the icon with its rarity tint, the
 * highlight overlay and the stat icon of the gemstone's first level, and stores the callback that
 * OnClick runs; before Init, a click does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Sh.Utils;


namespace Sh.UnityUI.Dialogs.Components
{
    public class GemstoneSmallView : MonoBehaviour
    {
        [SerializeField] private Image _gemstoneIcon;
        [SerializeField] private Image _gemstoneBlickIcon;
        [SerializeField] private Image _gemstoneStatIcon;

        private Action _onClick;

        public void Init(Settings.Gemstone gemstone, Action onClick)
        {
            _onClick = onClick;
            
            // Only the first level's parameter picks the stat icon, whatever levels follow it.
            var statIcon = DataHelperGemstones.GetStatIcon(gemstone.LevelsList[0].Parameter);

            _gemstoneIcon.sprite = Main.Instance.ResourcesManager.Icons.Get(gemstone.Icon);
            _gemstoneIcon.color = RarityColors.GetColor(gemstone.Rarity);

            _gemstoneBlickIcon.gameObject.SetActive(true);
            _gemstoneBlickIcon.sprite = Main.Instance.ResourcesManager.Icons.Get(gemstone.IconBlick);
            
            _gemstoneStatIcon.gameObject.SetActive(true);
            _gemstoneStatIcon.sprite = Main.Instance.SpriteStorages.StatIcons.GetSprite(statIcon);
        }

        public void OnClick()
        {
            _onClick?.Invoke();
        }
    }
}
