/*
 * Maps item rarities to Palette colors through extension methods. The one-argument form uses the
 * general rarity palette and falls back to white. The slot-type form picks a context palette and
 * falls back to the general mapping for slot types or rarities it doesn't cover.
 */
using UnityEngine;
using Sh.Settings;

namespace Sh.Utils
{
    public static class RarityColors
    {
        public static Color GetColor(this Rarity rarity)
        {
            switch(rarity)
            {
                case Rarity.COMMON:
                    return Palette.Rarity.Common;
                case Rarity.UNCOMMON:
                    return Palette.Rarity.Uncommon;
                case Rarity.RARE:
                    return Palette.Rarity.Rare;
                case Rarity.EPIC:
                    return Palette.Rarity.Epic;
                case Rarity.LEGENDARY:
                    return Palette.Rarity.Legendary;
                case Rarity.ANCIENT:
                    return Palette.Rarity.Ancient;
                default:
                    return Color.white;
            }
        }

        /// <summary>
        /// EPIC with ChestRewardQuestionMark gives the question-mark palette's Epic; EPIC with
        /// Text, CraftTooltip or ChestReward gives the text palette's Epic.
        /// </summary>
        public static Color GetColor(this Rarity rarity, SlotColorType type)
        {
            switch(type)
            {
                case SlotColorType.ChestRewardQuestionMark:
                    switch(rarity)
                    {
                        case Rarity.COMMON:
                            return Palette.ChestRewardRarityQuestion.Common;
                        case Rarity.UNCOMMON:
                            return Palette.ChestRewardRarityQuestion.Uncommon;
                        case Rarity.RARE:
                            return Palette.ChestRewardRarityQuestion.Rare;
                        case Rarity.EPIC:
                            return Palette.ChestRewardRarityQuestion.Epic;
                        case Rarity.LEGENDARY:
                            return Palette.ChestRewardRarityQuestion.Legendary;
                        case Rarity.ANCIENT:
                            return Palette.ChestRewardRarityQuestion.Ancient;
                    }
                    break;
                // Text, tooltip and chest reward slots all share the text palette.
                case SlotColorType.Text:
                case SlotColorType.CraftTooltip:
                case SlotColorType.ChestReward:
                    switch(rarity)
                    {
                        case Rarity.COMMON:
                            return Palette.TextRarity.Common;
                        case Rarity.UNCOMMON:
                            return Palette.TextRarity.Uncommon;
                        case Rarity.RARE:
                            return Palette.TextRarity.Rare;
                        case Rarity.EPIC:
                            return Palette.TextRarity.Epic;
                        case Rarity.LEGENDARY:
                            return Palette.TextRarity.Legendary;
                        case Rarity.ANCIENT:
                            return Palette.TextRarity.Ancient;
                    }
                    break;
            }

            // Reached for slot types without their own palette and for rarities missing from the
            // inner switches, so the result is the general rarity color or white.
            return GetColor(rarity);
        }
    }
}
