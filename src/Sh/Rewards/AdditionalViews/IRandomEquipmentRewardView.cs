/*
 * Random equipment reward tile: a background coloured by rarity, a count and a click handler.
 */
using System;
using Sh.Settings;

namespace Sh.Rewards.AdditionalViews
{
    public interface IRandomEquipmentRewardView : IRectTransformHolder
    {
        void SetBackgroundColor(Rarity color);
        void SetCount(int count);
        void SetClickHandler(Action clickHandler);
    }
}
