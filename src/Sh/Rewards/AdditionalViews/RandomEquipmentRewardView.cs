/*
 * Unity slot view for a random-equipment reward, set up by the presenter through color, count and
 * click handler calls.
 */
using System;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.Dialogs.Components.Rewards;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.Rewards.AdditionalViews
{
    public class RandomEquipmentRewardView : MonoBehaviour, IRandomEquipmentRewardView, IRectTransformHolder
    {
        [SerializeField] private Image _background;
        [SerializeField] private Image _icon;
        [SerializeField] private Image _questionMark;
        [SerializeField] private Button _button;

        public void SetBackgroundColor(Rarity rarity)
        {
            // The background and icon share the reward color; the question mark uses its own color
            // for the same rarity.
            var color = RarityColors.GetColor(rarity, SlotColorType.Reward);
            var questionMarkColor = RarityColors.GetColor(rarity, SlotColorType.ChestRewardQuestionMark);
            _background.color = color;
            _icon.color = color;
            _questionMark.color = questionMarkColor;
        }

        public void SetCount(int count)
        {
            // Counts of 1 or less show no counter at all.
            if (count <= 1)
                return;

            var counter = Instantiate(
                Main.Instance.SpriteStorages.RewardSlotCollection
                    .GetCounterPrefab(SlotCounterType.BottomRightGolden), transform);

            // The counter is created as a child of this slot and stretched to fill it.
            counter.GetComponent<RectTransform>().SetAnchorsToFullRect();
            counter.Display(StringUtils.FormatInt(count));
        }

        public void SetClickHandler(Action clickHandler)
        {
            // Clearing first means only the latest handler responds to clicks.
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(() => clickHandler());
        }

        public RectTransform GetRectTransform()
        {
            return GetComponent<RectTransform>();
        }
    }
}
