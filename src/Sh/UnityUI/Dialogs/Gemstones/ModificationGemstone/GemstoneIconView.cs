/*
 * Shows a gem before and after a change. InitGemstoneIconView stores the old and new gem data and
 * an optional callback, sets the icon, rarity colour, Blick sprite and stat icons from the new
 * gem, and hides the stats view. ShowStats then runs the callback and fills the stats view from
 * the stored pair: name, level, stat value, and an experience bar that may start from the old
 * gem's experience. ShowStats reads both stored gems, so it must come after InitGemstoneIconView.
 */
namespace Sh.UnityUI.Dialogs.Gemstones.ModificationGemstone
{
    using System;
    using Sh.Settings;
    using Sh.Utils;
    using UnityEngine;
    using UnityEngine.UI;

    public class GemstoneIconView : MonoBehaviour
    {
        [SerializeField]
        private Image _icon;

        [SerializeField]
        private Image _blickIcon;

        [SerializeField]
        private Image _statIcon;

        [SerializeField]
        private GameObject _statsView;

        [SerializeField]
        private Text _gemstoneName;

        [SerializeField]
        private Text _gemstoneLevel;

        [SerializeField]
        private ProgressBarDual _experienceProgressBar;

        [SerializeField]
        private Text _statName;

        [SerializeField]
        private Image _statSmallIcon;

        [SerializeField]
        private Text _statValue;

        [SerializeField]
        private Text _newStatValue;

        [SerializeField]
        private Image _statArrow;

        private GemstoneData _oldGemstone;

        private GemstoneData _newGemstone;

        private Action _callback;

        /// <summary>
        /// The icon colour follows the new gem's rarity. The large and small stat icons get the
        /// same sprite, looked up once from the new gem's stat icon name.
        /// </summary>
        internal void InitGemstoneIconView(GemstoneData oldGemstone, GemstoneData newGemstone, Action callback = null)
        {
            _oldGemstone = oldGemstone;
            _newGemstone = newGemstone;
            _callback = callback;
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(newGemstone.Gemstone.Description.Icon);
            _icon.color = RarityColors.GetColor(newGemstone.Gemstone.GetRarity());
            _blickIcon.sprite = Main.Instance.ResourcesManager.Icons.Get(newGemstone.Gemstone.Description.IconBlick);
            var statSprite = Main.Instance.SpriteStorages.StatIcons.GetSprite(newGemstone.Gemstone.GetStatIcon());
            _statIcon.sprite = statSprite;
            _statSmallIcon.sprite = statSprite;
            _statsView.SetActive(false);
        }

        public void ShowStats()
        {
            // The callback runs on each ShowStats call, before the stats view is shown and filled.
            if (_callback != null)
            {
                _callback();
            }

            _statsView.SetActive(true);
            _gemstoneName.text = _newGemstone.Gemstone.GetName();
            _gemstoneLevel.text = StringUtils.FormatInt(_newGemstone.Gemstone.Level.Level);
            // Gems are compared by entry GemstoneId, not by reference. This flag decides both the
            // stat difference below and whether the old gem's experience feeds the bar.
            var isDifferentGemstone = _newGemstone.Gemstone.Entry.GemstoneId != _oldGemstone.Gemstone.Entry.GemstoneId;

            _statIcon.sprite = Main.Instance.SpriteStorages.StatIcons.GetSprite(_newGemstone.Gemstone.GetStatIcon());
            _statName.text = string.Format("{0}:", Localization.Get(_newGemstone.Gemstone.GetStatName()));
            // The old and new values are shown only when the gem kept its id and its level went
            // up; otherwise only the new value is shown.
            var shouldShowDifference = !isDifferentGemstone && _newGemstone.Gemstone.Level.Level > _oldGemstone.Gemstone.Level.Level;

            // Example: same id, level 2 to 3, stat 10 to 15 gives "10", an arrow and "15". At an
            // equal level, or with a different id, only "15" is shown and the arrow is hidden.
            _statValue.text = StringUtils.FormatInt(shouldShowDifference ? _oldGemstone.Gemstone.GetStatParametrValue() : _newGemstone.Gemstone.GetStatParametrValue());
            _statArrow.gameObject.SetActive(shouldShowDifference);
            _newStatValue.gameObject.SetActive(shouldShowDifference);

            if (shouldShowDifference)
            {
                _newStatValue.text = StringUtils.FormatInt(_newGemstone.Gemstone.GetStatParametrValue());
            }

            // The bar's limit, current value and "current/limit" label all come from the new gem.
            // For example, 40 of 100 gives "40/100". The second SetProgress argument is the old
            // gem's current experience, or 0 when the ids differ.
            var newGemstoneForRender = _newGemstone.GetExperienceForRender();
            _experienceProgressBar.Init(newGemstoneForRender.CurrentLevelExperienceLimit);
            _experienceProgressBar.SetProgress(newGemstoneForRender.CurrentExperience, isDifferentGemstone ? 0 : _oldGemstone.GetExperienceForRender().CurrentExperience);
            _experienceProgressBar.SetValue(string.Format("{0}/{1}", StringUtils.FormatInt(newGemstoneForRender.CurrentExperience), StringUtils.FormatInt(newGemstoneForRender.CurrentLevelExperienceLimit)));
        }
    }
}
