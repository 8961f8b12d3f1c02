/*
 * Fills a random reward's shop card from the good entity: the icon is loaded through a
 * RawIconLoader while a throbber stands in for it, and the name and long description come straight
 * from the good. PrepareData keeps nothing, since every value is read from ShopGoodEntity when the
 * card refreshes.
 */
using Sh.ResourceLoading.Icons;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

namespace Sh.UnityUI
{
    /// <summary>
    /// A random reward's card (a random unit, gemstone, equipment or resources): its icon, name
    /// and description from the good's settings.
    /// </summary>
    public class ShopGoodContentRandomReward : ShopGoodContent<RandomRewardGoodEntity>
    {
        [SerializeField]
        Image _icon;
        [SerializeField]
        GameObject _throbber;

        public override ShopGoodContentType GetShopGoodType()
        {
            return ShopGoodContentType.RandomReward;
        }

        protected override void PrepareData(RandomRewardGoodEntity shopGood)
        {
        }

        public override void RefreshContent()
        {
            var loader = GetComponent<RawIconLoader>();
            // The loader is added on the first refresh and reused after that, so repeated
            // refreshes share one component.
            if (loader == null) loader = gameObject.AddComponent<RawIconLoader>();
            // The icon stays hidden behind the throbber until the load callback swaps the two
            // back.
            _icon.gameObject.SetActive(false);
            _throbber.SetActive(true);
            loader.Load(_icon, () =>
            {
                _icon.gameObject.SetActive(true);
                _throbber.SetActive(false);
            }, ShopGoodEntity.GetIcon());
        }

        public override string GetLocalizedName()
        {
            return ShopGoodEntity.GetName();
        }

        public override string GetLocalizedLongDescription()
        {
            return ShopGoodEntity.GetDescription();
        }
    }
}
