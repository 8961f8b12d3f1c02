/*
 * Shows a periodic chest that can be claimed again after a cooldown. PrepareData caches the chest
 * from the entity. While the good can be claimed, RefreshContent shows the open button and the
 * badge; otherwise it shows the info button and starts a coroutine that waits out the cooldown and
 * refreshes. The shop's cooldown-changed event, subscribed in Start and removed in OnDestroy,
 * triggers the same refresh. RefreshBonusView recolors the header and either hides the bonus view
 * or shows a countdown.
 */
using System.Collections;
using Sh.ResourceLoading.Icons;
using Sh.Settings;
using Sh.UI;
using Sh.Utils.Log;

using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI {

public class ShopGoodContentPeriodicChest : ShopGoodContent<PeriodicChestGoodEntity>
{
    [SerializeField]
    private Image _chestIcon;
    [SerializeField]
    private Image _newIcon;
    [SerializeField]
    private Image _headerUnderlay;
    [SerializeField]
    private Button _openButton;
    [SerializeField]
    private Button _infoButton;
    [SerializeField]
    private Palette.Text _timerColor;
    [SerializeField]
    private Palette.Background _activeBackgroundColor;
    [SerializeField]
    private Palette.Background _inactiveBackgroundColor;
    private Chest _chest;
    /// <summary>
    /// Holds the pending cooldown wait, so that OnEnable can start it when RefreshContent ran while
    /// the object was inactive in the hierarchy; Unity will not start coroutines on an inactive
    /// object.
    /// </summary>
    private IEnumerator _updateCoroutine;

    public override ShopGoodContentType GetShopGoodType()
    {
        return ShopGoodContentType.PeriodicChest;
    }

    public override ShopGoodCommon.BackgroundStateView GetBackgroundState()
    {
        return ShopGoodEntity.IsCanClaimGood()
                   ? ShopGoodCommon.BackgroundStateView.Default
                   : ShopGoodCommon.BackgroundStateView.DisabledChest;
    }

    public override void RefreshContent()
    {
        // A missing chest or a missing icon leaves a null sprite, which turns the image black
        // instead of resizing it.
        _chestIcon.sprite = _chest == null ? null : _chest.GetIcon();
        if (_chestIcon.sprite == null)
        {
            Logger.Warning("icon not found");
            _chestIcon.color = Color.black;
        }
        else
        {
            _chestIcon.SetNativeSize();
        }

        bool canClaimGood = ShopGoodEntity.IsCanClaimGood();
        _newIcon.gameObject.SetActive(canClaimGood);
        _openButton.gameObject.SetActive(canClaimGood);
        // The enabled state of GurgleComponent on the open button follows claimability as well.
        GurgleComponent.SetEnabled(_openButton.gameObject, canClaimGood);
        _infoButton.gameObject.SetActive(!canClaimGood);
        if (!ShopGoodEntity.IsCanClaimGood())
        {
            _updateCoroutine = UpdateView();
            if (gameObject.activeInHierarchy)
            { 
                StartCoroutine(_updateCoroutine);
            }
        }
    }

    public override void RefreshBonusView(ShopGoodBonusViewController bonusViewController)
    {
        if (ShopGoodEntity.IsCanClaimGood())
        {
            _headerUnderlay.color = Palette.GetColor(_activeBackgroundColor);
            bonusViewController.Hide();    
        }
        else
        {
            _headerUnderlay.color = Palette.GetColor(_inactiveBackgroundColor);
            // The timer gets the remaining cooldown with the palette timer color and a localized
            // "available after" title.
            bonusViewController.ShowTimerView(Localization.Get("LID.ShopDialog.AvailableAfter"), ShopGoodEntity.GetCooldown(), Palette.GetColor(_timerColor));
        }
    }

    public override string GetLocalizedName()
    {
        return _chest == null ? string.Empty : Localization.Get(_chest.Name);
    }

    public override string GetLocalizedLongDescription()
    {
        return string.Empty;
    }

    public void OnInfoClick()
    {
        ShopGoodEntity.TryPurchase();
    }

    protected override void PrepareData(PeriodicChestGoodEntity shopGood)
    {
        _chest = shopGood.GetChest();
    }

    private void OnCooldownChanged(IShopGoodEntity shopGood)
    {
        // A null argument refreshes every item. Otherwise only an event whose id, compared as int,
        // matches this item's id refreshes the view.
        if (shopGood != null && ShopGoodEntity.GetId().AsInt() != shopGood.GetId().AsInt())
        {
            return;
        }

        RefreshContent();
        OnRefreshView();
    }

    private void Start()
    {
        // Start runs after the entity has been assigned; without an entity there is no shop to
        // subscribe to.
        if (ShopGoodEntity != null)
        {
            ShopGoodEntity.GetShop().Events.OnCooldownChanged += OnCooldownChanged;
        }
    }

    private void OnDestroy()
    {
        if (ShopGoodEntity != null)
        {
            ShopGoodEntity.GetShop().Events.OnCooldownChanged -= OnCooldownChanged;
        }
    }

    private void OnEnable()
    {
        if (_updateCoroutine != null)
        {
            StartCoroutine(_updateCoroutine);
        }
    }

    private IEnumerator UpdateView()
    {
        // The cooldown is read when the coroutine first runs and is used as seconds. For example,
        // 90 waits 90 seconds, then refreshes, which shows the claimable view if the cooldown has
        // ended.
        yield return new WaitForSeconds(ShopGoodEntity.GetCooldown());

        RefreshContent();
        OnRefreshView();        
    }
}
}
