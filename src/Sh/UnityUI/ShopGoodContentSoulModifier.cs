/*
 * Fills a soul modifier's shop card: the label shows the good's formatted multiplier, the name
 * comes from the good, and there is no long description.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// A soul modifier's card: its multiplier.
    /// </summary>
    public class ShopGoodContentSoulModifier : ShopGoodContent<SoulModifierGoodEntity>
    {
        [SerializeField]
        Text _soulModifierCountLabel;

        public override ShopGoodContentType GetShopGoodType()
        {
            return ShopGoodContentType.SoulModifier;
        }

        protected override void PrepareData(SoulModifierGoodEntity shopGood)
        {
        }

        public override void RefreshContent()
        {
            // The number's formatting is left to the good, so a value it formats as 1.5 shows as
            // x1.5.
            _soulModifierCountLabel.text = $"x{ShopGoodEntity.GetSoulModifierFormatedString()}";
        }

        public override string GetLocalizedName()
        {
            return ShopGoodEntity.GetName();
        }

        public override string GetLocalizedLongDescription()
        {
            return string.Empty;
        }
    }
}
