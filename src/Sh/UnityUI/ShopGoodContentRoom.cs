/*
 * Shows a room that can be bought for construction, with separate containers for the buyable and
 * the unavailable case. PrepareData caches the room, its price, the new-good flag and a checker
 * case. CanBuy runs that case through ComplexChecker, so availability and the restriction message
 * come from the same rules. RefreshContent sets the icon material, label colors, the build time
 * after any build-time reduction, a fullness label, and one price entry for each nonzero resource.
 * The view refreshes when any room finishes construction, provided this object is active.
 */
using System.Collections.Generic;
using Sh.Checkers;
using Sh.ResourceLoading.Icons;
using Sh.Rooms;
using Sh.Settings;
using static Sh.Settings.LocationFeature.Types;
using Sh.UI;
using Sh.UnityUI.Dialogs.Components;
using Sh.Utils.Log;

using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI {

public class ShopGoodContentRoom : ShopGoodContent<RoomGoodEntity>
{
    [SerializeField]
    private GameObject _canBuyContainer;
    [SerializeField]
    private GameObject _notCanBuyContainer;
    [SerializeField]
    private Text _descriptionLabel;
    [SerializeField]
    private Image _roomIcon;
    [SerializeField]
    private Image _newIcon;
    [SerializeField]
    private Text _buildTimeLabel;
    [SerializeField]
    private Text _fullnessLabel;
    [SerializeField]
    private Text _restrictionsLabel;
    [SerializeField]
    private GridLayoutGroup _priceGrid;
    [SerializeField]
    private ShopPrice _singlePricePrefab;
    [SerializeField]
    private Material _simpleMaterial;
    [SerializeField]
    private Material _desaturateMaterial;
    [SerializeField]
    private Palette.Text _activeColor;
    [SerializeField]
    private Palette.Text _disabledColor;
    private Room _room;
    private RoomGood _roomGood;
    private CheckerCase _checkerCase;
    private bool _isNewShopGood;
    private ResourcesCollection _price;

    public override ShopGoodContentType GetShopGoodType()
    {
        return ShopGoodContentType.Room;
    }

    /// <summary>
    /// Without a checker case from PrepareData, the room counts as not buyable.
    /// </summary>
    private bool CanBuy()
    {
        return _checkerCase != null && ComplexChecker.Check(_checkerCase);
    }

    public override ShopGoodCommon.BackgroundStateView GetBackgroundState()
    {
        return CanBuy() ? ShopGoodCommon.BackgroundStateView.Default : ShopGoodCommon.BackgroundStateView.Disabled;
    }

    protected override void PrepareData(RoomGoodEntity shopGood)
    {
        _room = shopGood.GetRoom();
        _price = shopGood.GetPrice();
        _isNewShopGood = shopGood.IsNewGood();
        _checkerCase = shopGood.CreateCheckerForRoomAvailable();
    }

    private void Awake()
    {
        // Subscribed in Awake, so Game.Instance and its location must exist when this component is
        // created. OnDestroy checks only Game.Instance before removing the handler.
        Game.Instance.Location.Rooms.OnRoomConstructionComplete += OnConstructionComplete;
    }

    private void OnDestroy()
    {
        if (Game.Instance != null)
        {
            Game.Instance.Location.Rooms.OnRoomConstructionComplete -= OnConstructionComplete;
        }
    }

    private void OnConstructionComplete(RoomBase room)
    {
        // activeSelf checks only this object's own flag, not whether its parents are active.
        if (gameObject.activeSelf)
        {
            RefreshContent();
        }
    }

    public override void RefreshContent()
    {
        bool canBuy = CanBuy();
        _canBuyContainer.SetActive(canBuy);
        _notCanBuyContainer.SetActive(!canBuy);

        // The color is reset on every refresh. A failed sprite lookup only logs; the image keeps a
        // null sprite.
        _roomIcon.color = Color.white;
        _roomIcon.sprite = _room == null ? null : Main.Instance.ResourcesManager.Icons.Get(_room.Icon);
        if (_roomIcon.sprite == null)
        {
            Logger.Warning("icon not found");
        }
        // An unavailable room gets the desaturating material, which matches the disabled label
        // color below.
        _roomIcon.material = canBuy ? _simpleMaterial : _desaturateMaterial;

        _newIcon.gameObject.SetActive(_isNewShopGood);
        _descriptionLabel.text = _room == null ? string.Empty : Localization.Get(_room.ShortDescription);
        _descriptionLabel.color = Palette.GetColor(canBuy ? _activeColor : _disabledColor);

        var roomsManager = Game.Instance.Location.Rooms;

        if (_room != null)
        {
            int timeReduction = 0;
            if (Main.Instance.Session.Features.HasFeature(FeatureType.BUILD_TIME_REDUCTION))
            {
                TimeReductionFeatureIntegrator timeReductionIntegrator = Main.Instance.Session.Features.GetFeature<TimeReductionFeatureIntegrator>(FeatureType.BUILD_TIME_REDUCTION);
                // The reduction is rounded down. For example, a BuildTime of 100 with an
                // integrated reduction of 0.25 gives 25, so the label formats 75.
                timeReduction = (int)Mathf.Floor(_room.BuildTime * timeReductionIntegrator.GetIntegratedTimeReduction());
            }

            _buildTimeLabel.text = DateUtils.FormatSeconds(_room.BuildTime - timeReduction, 2);
        }
        else
        {
            _buildTimeLabel.text = string.Empty;
        }
        

        // Shows 0/0 when no room is cached. Otherwise it shows the rooms manager's common size for
        // this room id over the count the throne room settings give for that id at the current
        // throne room grade.
        _fullnessLabel.text = $"{(_room == null ? 0 : roomsManager.GetCommonRoomSize(_room.Id))}/{(_room == null ? 0 : Rooms.ThroneRoomSettings.GetCountForArticle(_room.Id, roomsManager.GetThroneRoomGrade()))}";
        _restrictionsLabel.text = _checkerCase == null ? string.Empty : ComplexChecker.GetRestrictMessage(_checkerCase);

        // Old price entries are removed first so that repeated refreshes do not stack them; an
        // unavailable room shows no price.
        _priceGrid.transform.DestroyChildren();
        if (canBuy)
        {
            foreach(KeyValuePair<ResourceType, int> pair in _price) {
                // A resource with a zero amount gets no price entry.
                if (pair.Value == 0) 
                {
                    continue;
                }
                var price = Instantiate(_singlePricePrefab, _priceGrid.transform, false);
                // A price is colored NegativeLight when the location lacks that amount, and
                // Alternative otherwise.
                price.Init(pair.Key, pair.Value, !Game.Instance.Location.OurResources.HasEnoughResource(pair.Key, pair.Value) ? Palette.GetColor(Palette.Text.NegativeLight) : Palette.GetColor(Palette.Text.Alternative));
            }
        }
    }

    public override string GetLocalizedName()
    {
        return _room == null ? string.Empty : Localization.Get(_room.Name);
    }

    public override string GetLocalizedLongDescription()
    {
        return _room == null ? string.Empty : Localization.Get(_room.LongDescription);
    }
}
}
