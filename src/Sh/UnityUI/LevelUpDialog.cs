/*
 * Level-up dialog. The castle sprite is loaded from Resources on Awake and unloaded on destroy.
 * Init writes the level and adds the generated reward slots to the container. The dialog closes
 * chat, uses a darker backdrop and ignores clicks outside, so a click outside does not close it.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    class LevelUpDialog : BaseDialog
    {
        [SerializeField] private Image _castleImage;
        [SerializeField] private Text _levelValue;
        [SerializeField] private Transform _rewardsContainer;

        private Sprite _castleSprite;

        protected void Awake()
        {
            _castleSprite = UIUtils.LoadSpriteFromResourcesAndAssignToImage("Gui/LevelUp/PicCastle", _castleImage);
        }

        protected void OnDestroy()
        {
            UIUtils.UnloadResourcesSprite(_castleSprite);
        }

        /// <summary>
        /// Slots are added to the container without removing earlier ones, so a second Init adds a
        /// second set of rewards.
        /// </summary>
        public void Init(int level, IList<Reward> rewards)
        {
            _levelValue.text = level.ToString();

            var slots = RewardSlotGenerator.CreateRewards(rewards, true);

            foreach (var slot in slots)
            {
                slot.transform.SetParent(_rewardsContainer, false);
            }
        }
        
        public void OnOkButtonClicked()
        {
            Hide();
        }

        public override bool ShouldCloseChat()
        {
            return true;
        }

        public override bool ShouldBeClosedByClickOutside()
        {
            return false;
        }

        public override Color BackgroundColor
        {
            get { return Palette.Dialog.Darker; }
        }
    }
}
