/*
 * Displays a miscellaneous shop item whose icon loads asynchronously, with a throbber shown until
 * the loader's callback fires. Awake subscribes to two static ShopManager events and creates the
 * bonus view updater. RefreshContent and a completed auto-clicker purchase re-initialize that
 * updater with the entity's bonus view states. OnDestroy removes both event handlers. The new-good
 * badge reads the flag that PrepareData caches.
 */
using Sh.ResourceLoading.Icons;
using Sh.UI;

using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

namespace Sh.UnityUI {

public class ShopGoodContentMisc : ShopGoodContent<IMiscGoodEntity>
{
    [SerializeField]
    private Image _icon;
    [SerializeField]
    private Image _newIcon;
    [SerializeField]
    private Button _infoButton;
    [SerializeField]
    private GameObject _throbber;
    /// <summary>
    /// Created in Awake, so RefreshContent, OnPurchaseComplete and RefreshBonusView all rely on
    /// Awake having run first.
    /// </summary>
    private ShopGoodBonusViewUpdater _bonusViewUpdater;
    
    private bool _isNewShopGood;

    public override ShopGoodContentType GetShopGoodType()
    {
        return ShopGoodContentType.Misc;
    }

    private void Awake()
    {
        // These are static events that outlive this component, so OnDestroy must remove the same
        // handlers.
        ShopManager.RefreshDiamonds += OnRefreshDiamonds;
        ShopManager.OnShopGoodPurchaseComplete += OnPurchaseComplete;
        _bonusViewUpdater = gameObject.AddComponent<ShopGoodBonusViewUpdater>();
    }

    private void OnDestroy()
    {
        ShopManager.RefreshDiamonds -= OnRefreshDiamonds;
        ShopManager.OnShopGoodPurchaseComplete -= OnPurchaseComplete;
    }

    private void OnRefreshDiamonds()
    {
        RefreshContent();
        OnRefreshView();
    }

    private void OnPurchaseComplete(IShopGoodEntity shopGoodEntity)
    {
        // Any auto-clicker purchase, not only this item, re-initializes the bonus view, because
        // the test is on the purchased entity's type.
        if (shopGoodEntity is AutoClickerGoodEntity)
        {
            _bonusViewUpdater.Init(ShopGoodEntity.GetBonusViewStates(), OnRefreshView);
            OnRefreshView();
        }
    }

    protected override void PrepareData(IMiscGoodEntity shopGood)
    {
        _isNewShopGood = shopGood.IsNewGood();
    }

    public override void RefreshContent()
    {
        // Every state except Disabled keeps the default UI material; Disabled gives the info
        // button's image the desaturating material.
        var native = GetBackgroundState() != ShopGoodCommon.BackgroundStateView.Disabled;
        _infoButton.GetComponentInChildren<Image>().material = native
                                                                   ? Main.Instance.MaterialsCollection.DefaultUIMaterial
                                                                   : Main.Instance.MaterialsCollection.DesaturateMaterial;

        _newIcon.gameObject.SetActive(_isNewShopGood);

        var loader = GetComponent<RawIconLoader>();
        // The loader component is added only on the first refresh and reused after that.
        if (loader == null) loader = gameObject.AddComponent<RawIconLoader>();
        _icon.gameObject.SetActive(false);
        _throbber.SetActive(true);
        loader.Load(_icon, () =>
        {
            _icon.gameObject.SetActive(true);
            _icon.preserveAspect = true;
            _throbber.SetActive(false);
        }, ShopGoodEntity.GetIconName());
        // Re-initialized on every refresh, so the bonus states follow the entity's current values.
        _bonusViewUpdater.Init(ShopGoodEntity.GetBonusViewStates(), OnRefreshView);
    }

    public override string GetLocalizedName()
    {
        return ShopGoodEntity.GetLocalizedName();
    }

    public override string GetLocalizedLongDescription()
    {
        return string.Empty;
    }

    public void OnInfoClick()
    {
        ShopGoodEntity.TryPurchase();
    }

    public override ShopGoodCommon.BackgroundStateView GetBackgroundState()
    {
        return ShopGoodEntity.GetBackgroundState();
    }

    public override void RefreshBonusView(ShopGoodBonusViewController bonusViewController)
    {
        _bonusViewUpdater.RefreshView(bonusViewController);
    }
}
}
