/*
 * Shows a gemstone-chest shop item. RefreshContent looks the entity's icon up in the shared icon
 * cache, and when no sprite comes back it logs a warning and tints the image cyan. The name is
 * localized from the entity's name id. PrepareData keeps no state, and the long description is
 * always empty.
 */
using Sh.ResourceLoading.Icons;
using Sh.UI;

using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI {

public class ShopGoodContentGemstoneChests : ShopGoodContent<GemstoneChestsGoodGroupEntity>
{
    [SerializeField]
    private Image _chestIcon;

    public override ShopGoodContentType GetShopGoodType()
    {
        return ShopGoodContentType.GemstoneChests;
    }

    protected override void PrepareData(GemstoneChestsGoodGroupEntity shopGood)
    {
    }

    public override void RefreshContent()
    {
        _chestIcon.sprite = Main.Instance.ResourcesManager.Icons.Get(ShopGoodEntity.GetIcon());
        if (_chestIcon.sprite == null)
        {
            Logger.Warning("icon not found");
            _chestIcon.color = Color.cyan;
        }
    }

    public override string GetLocalizedName()
    {
        return Localization.Get(ShopGoodEntity.GetNameLid());
    }

    public override string GetLocalizedLongDescription()
    {
        return string.Empty;
    }

    /// <summary>
    /// Forwards the click to the entity's TryPurchase, which decides what the click leads to.
    /// </summary>
    public void OnInfoClick()
    {
        ShopGoodEntity.TryPurchase();
    }
}
}
