/*
 * Shows one crown icon for one achievement level. Init picks a background and crown sprite pair
 * from a list indexed relative to the global maximum achievement level. The crown image is visible
 * only when completed, and the level is kept for clicks. PlayAnimation shows the crown, plays its
 * clip and marks it completed; OnClick raises ClickEvent with this crown and its level.
 */
using System;
using System.Collections.Generic;
using static Sh.Settings.Achievement.Types;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.Achievements
{
    public class AchievementCrown : MonoBehaviour
    {
        [Serializable]
        private struct Crown
        {
            public Sprite BackgroundSprite;
            public Sprite CrownSprite;
        }

        [SerializeField] private Animator _animator;
        [SerializeField] private Image _activeCrownBackground;
        [SerializeField] private Image _activeCrown;
        [SerializeField] private List<Crown> _allCrowns;

        private bool _completed;
        private int _level;

        public event Action<AchievementCrown, int> ClickEvent;

        public bool IsCompleted()
        {
            return _completed;
        }

        public void Init(int currentLevel, int maxLevel, bool completed)
        {
            _completed = completed;

            int maxAchievementLevel = DataHelper.Achievements.GetMaxAchievementLevel();

            // Lines up the last level of every achievement with the last sprite; e.g. global max
            // 5, maxLevel 3 and currentLevel 1 give 5 - 3 + 1 - 1 = 2, so levels 1 to 3 use
            // sprites 2 to 4.
            int crownIndex = maxAchievementLevel - maxLevel + currentLevel - 1;
            // When out of range the error is logged and the sprites, visibility and _level stay
            // unchanged, though _completed is already set.
            if (crownIndex < 0 || crownIndex >= _allCrowns.Count)
            {
                Logger.ErrorFormat("unknown achievement level (current: {0}, max: {1})", currentLevel, maxLevel);
                return;
            }

            Crown crown = _allCrowns[crownIndex];

            _activeCrownBackground.sprite = crown.BackgroundSprite;
            _activeCrownBackground.SetNativeSize();
            _activeCrown.sprite = crown.CrownSprite;
            _activeCrown.SetNativeSize();
            _activeCrown.gameObject.SetActive(completed);

            _level = currentLevel;
        }

        public void PlayAnimation()
        {
            // Made visible first, since Init hides the crown image when the level is not
            // completed.
            _activeCrown.gameObject.SetActive(true);

            _animator.Rebind();
            _animator.Play("AchievementCrown");

            _completed = true;
        }

        public void OnClick()
        {
            if (ClickEvent != null)
            {
                ClickEvent(this, _level);
            }
        }
    }
}
