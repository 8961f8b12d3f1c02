/*
 * Drives one category tab of the collections page control. SetSettings binds the tab to a
 * category's settings and icon. SwitchActive toggles the highlighted look, and SetCounter shows or
 * hides a number badge. The active and inactive branches each set both the font sizes and the icon
 * size, so switching back fully restores the inactive layout.
 */
using Sh.Collections.Data;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class CollectionCategoryTab : PageControlTab
    {
        [SerializeField] private Color32 _activeTabColor;
        [SerializeField] private Image _gradient;
        [SerializeField] private GameObject _counterGameObject;
        [SerializeField] private Text _counterText;

        private CollectionsDialogCategoriesPageControl.CategoryTabSettings _settings;

        public void SetSettings(CollectionsDialogCategoriesPageControl.CategoryTabSettings tab)
        {
            _settings = tab;
            SetIdentifierData(_settings.Type);

            icon.sprite = _settings.Icon;
            icon.preserveAspect = true;

            // Renames the Unity GameObject itself, not a visible label, to the value from
            // GetTutorialName.
            name = tab.GetTutorialName();
        }

        public override void SwitchActive(bool active)
        {
            base.SwitchActive(active);
            _gradient.gameObject.SetActive(active);
            if (active)
            {
                _gradient.color = _activeTabColor;
                // The best-fit maximum is raised together with the font size so that text resizing
                // cannot hold the active tab below 51.
                text.resizeTextMaxSize = 51;
                text.fontSize = 51;
                Icon.rectTransform.sizeDelta = new Vector2(139, 113);
            }
            else
            {
                text.resizeTextMaxSize = 48;
                text.fontSize = 48;
                Icon.rectTransform.sizeDelta = new Vector2(100, 101);
            }
        }

        public void SetCounter(int count)
        {
            // A zero or negative count hides the badge; for example 0 hides it, while 5 shows the
            // formatted 5.
            if (count <= 0)
            {
                _counterGameObject.SetActive(false);
                return;
            }

            _counterText.text = StringUtils.FormatInt(count);
            _counterGameObject.SetActive(true);
        }
    }
}
