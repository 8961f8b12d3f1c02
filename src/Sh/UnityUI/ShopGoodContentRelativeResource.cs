/*
 * Shows a resource chest item whose buy button is swapped for a full-storage button when the
 * player has no room for the resources. PrepareData caches the good's settings and the new-good
 * flag, and RefreshContent reads them for the icon and the badge. While enabled, the component
 * listens to the location's resource changes and refreshes on any of them, so the buttons follow
 * the storage state.
 */
using Sh.ResourceLoading.Icons;
using Sh.Settings;
using Sh.UI;

using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

public class ShopGoodContentRelativeResource : ShopGoodContent<RelativeResourceGoodEntity>
{
    [SerializeField]
    private Image _chestIcon;
    [SerializeField]
    private Image _newIcon;
    [SerializeField]
    private GameObject _button;
    [SerializeField]
    private GameObject _buttonFull;
    [SerializeField]
    private Text _buttonText;
    private RelativeResourceGood _relativeResourceGood;
    private bool _isNewShopGood;

    public override ShopGoodContentType GetShopGoodType()
    {
        return ShopGoodContentType.RelativeChest;
    }

    protected override void PrepareData(RelativeResourceGoodEntity shopGood)
    {
        _relativeResourceGood = shopGood.GetRelativeResourceGood();
        _isNewShopGood = shopGood.IsNewGood();
    }

    public override void RefreshContent()
    {
        SwitchButtons(ShopGoodEntity.HasPlaceForResources());

        // Depends on PrepareData having set _relativeResourceGood, which this line dereferences. A
        // failed lookup logs a warning and tints the image cyan.
        _chestIcon.sprite = Main.Instance.ResourcesManager.Icons.Get(_relativeResourceGood.Icon);
        if (_chestIcon.sprite == null)
        {
            Sh.Utils.Log.Logger.Warning("icon not found");
            _chestIcon.color = Color.cyan;
        }

        _newIcon.gameObject.SetActive(_isNewShopGood);
    }

    private void SwitchButtons(bool hasPlace)
    {
        // Exactly one of the two buttons is active at a time.
        _button.SetActive(hasPlace);
        _buttonFull.SetActive(!hasPlace);
    }

    public override string GetLocalizedName()
    {
        return _relativeResourceGood == null ? string.Empty : Localization.Get(_relativeResourceGood.Title);
    }

    public override string GetLocalizedLongDescription()
    {
        return string.Empty;
    }

    public void OnInfoClick()
    {
        ShopGoodEntity.TryPurchase();
    }

    private void OnEnable()
    {
        // With no game or location yet, nothing is subscribed and resource changes will not
        // refresh this view. OnDisable applies the same guard, so removal matches subscription.
        if (Game.Instance != null && Game.Instance.Location != null)
        {
            Game.Instance.Location.OurResources.OnResourceChanged += OnResourceChanged;
        }
    }

    private void OnDisable()
    {
        if (Game.Instance != null && Game.Instance.Location != null)
        {
            Game.Instance.Location.OurResources.OnResourceChanged -= OnResourceChanged;
        }
    }

    private void OnResourceChanged(ResourceType resource)
    {
        RefreshContent();
    }
}
}
