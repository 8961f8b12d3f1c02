/*
 * Renders one carousel slot for a shop good. Init picks the content view matching the good's
 * content type, creating it once from the prefab list and caching it per type. It then fills the
 * name, long description, background style and best-choice marker from that content. The slot
 * listens to the active content's ViewRefreshed event to redraw its background and bonus view,
 * moving the subscription whenever Init switches content. Clicking the slot asks the good to
 * purchase. The info button either hands off to the good's own handler or flips the slot between
 * its content face and its description face.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class ShopGoodCommon : CarouselItem<ShopCarouselData>
    {
        public enum BackgroundStateView
        {
            Default,
            Disabled,
            Bonus,
            ClanGift,
            CryptoShop,
            DisabledChest
        }

        public enum BonusViewType
        {
            Type_A,
            Type_B,
            Type_C,
            Type_D
        }

        [Serializable]
        public struct BackgroundState
        {
            public Sprite BackgroundSprite;
            public Palette.Background BackColor;
            public Palette.Text NameLabelColor;
            public bool HideFrame;
        }

        /// <summary>
        /// Holds the slot's background, frame and name label, with one style for each
        /// BackgroundStateView. SetState maps each of the six values to its style, and any other
        /// value leaves the visuals unchanged.
        /// </summary>
        [Serializable]
        struct BackgroundStates
        {
            public Image Background;
            public Image Frame;
            public Text NameLabel;

            public BackgroundState ActiveState;
            public BackgroundState InactiveState;
            public BackgroundState BonusState;
            public BackgroundState ClanGiftState;
            public BackgroundState CryptocoinState;
            public BackgroundState DisabledChestState;

            public void SetState(BackgroundStateView state)
            {
                switch (state)
                {
                    case BackgroundStateView.Default:
                        SetBackgroundState(ActiveState);
                        break;
                    case BackgroundStateView.Disabled:
                        SetBackgroundState(InactiveState);
                        break;
                    case BackgroundStateView.Bonus:
                        SetBackgroundState(BonusState);
                        break;
                    case BackgroundStateView.ClanGift:
                        SetBackgroundState(ClanGiftState);
                        break;
                    case BackgroundStateView.CryptoShop:
                        SetBackgroundState(CryptocoinState);
                        break;
                    case BackgroundStateView.DisabledChest:
                        SetBackgroundState(DisabledChestState);
                        break;
                }
            }

            void SetBackgroundState(BackgroundState state)
            {
                // HideFrame true hides the frame; both colours are looked up in the palette.
                Frame.gameObject.SetActive(!state.HideFrame);
                Background.sprite = state.BackgroundSprite;
                Background.color = Palette.GetColor(state.BackColor);
                NameLabel.color = Palette.GetColor(state.NameLabelColor);
            }
        }

        [Serializable]
        public struct BonusView
        {
            public BonusViewType type;
            public ShopGoodBonusView view;
        }


        [SerializeField]
        BackgroundStates _background;
        [SerializeField]
        RectTransform _descriptionHolder;
        [SerializeField]
        Text _nameLabel;
        [SerializeField]
        Text _descriptionLabel;
        [SerializeField]
        RectTransform _contentHolder;
        [SerializeField]
        List<BaseShopGoodContent> _contentPrefabs;
        [SerializeField]
        GameObject _infoButton;
        [SerializeField]
        GameObject _bestChoice;
        [SerializeField]
        GameObject _bestChoiceMover;
        [SerializeField]
        List<BonusView> _bonusViews;

        /// <summary>
        /// One content instance per content type, reused across Init calls when this slot is given
        /// other goods.
        /// </summary>
        readonly Dictionary<ShopGoodContentType, BaseShopGoodContent> _contentCache = new Dictionary<ShopGoodContentType, BaseShopGoodContent>();

        ShopCarouselData _dataTmp;
        BaseShopGoodContent _currentContent;
        ShopGoodBonusViewController _bonusViewController;

        public override ShopCarouselData Data { get; protected set; }
        public RectTransform Rect { get; private set; }

        BaseShopGoodContent GetOrCreateContent(ShopGoodContentType shopGoodContentType)
        {
            if (_contentCache.ContainsKey(shopGoodContentType))
                return _contentCache[shopGoodContentType];

            // First throws if no prefab reports the requested type.
            var viewPrefab = _contentPrefabs.First(element => element.GetShopGoodType() == shopGoodContentType);
            var converter = Instantiate(viewPrefab);
            // Passing false keeps the prefab's local layout under the holder rather than its world
            // position.
            converter.transform.SetParent(_contentHolder, false);
            _contentCache.Add(shopGoodContentType, converter);
            return converter;
        }

        protected void Awake()
        {
            Rect = GetComponent<RectTransform>();
            _bonusViewController = new ShopGoodBonusViewController(GetComponent<RectTransform>(), _bestChoiceMover, _bonusViews);
        }

        public override void Init(ShopCarouselData data)
        {
            // _dataTmp is the copy OnInfoClicked flips and writes back to Data.
            _dataTmp = data;
            Data = data;
            _bonusViewController.SetData(data);

            name = Data.ShopGood.GetTutorialShopGoodObjectName();

            // IsTurned picks the face: content when false, description when true.
            _contentHolder.gameObject.SetActive(!Data.IsTurned);
            _descriptionHolder.gameObject.SetActive(Data.IsTurned);
            _infoButton.SetActive(data.ShopGood.HasInfoButton());

            // The previous content is hidden and unhooked before switching, so a reused slot stops
            // reacting to the earlier content's refreshes.
            if (_currentContent != null)
            {
                _currentContent.gameObject.SetActive(false);
                _currentContent.ViewRefreshed -= CurrentContentOnViewRefreshed;
            }

            _currentContent = GetOrCreateContent(Data.ShopGood.GetShopGoodType());
            _currentContent.gameObject.SetActive(true);
            // Subscribed before Refresh so that any view refresh it triggers also updates this
            // slot.
            _currentContent.ViewRefreshed += CurrentContentOnViewRefreshed;
            _currentContent.Refresh(Data.ShopGood);

            _nameLabel.text = _currentContent.GetLocalizedName();
            var descriptionTransform = _descriptionLabel.GetComponent<RectTransform>();
            // offsetMin is the lower-left offset. Left is always 25; bottom is 271 for non-diamond
            // goods and 25 for diamonds.
            descriptionTransform.offsetMin = Data.ShopGood.GetShopGoodType() != ShopGoodContentType.Diamond ? new Vector2(25f, 271f) : new Vector2(25f, 25f);

            _descriptionLabel.text = _currentContent.GetLocalizedLongDescription();
            _background.SetState(_currentContent.GetBackgroundState());
            _bestChoice.SetActive(Data.ShopGood.IsBestChoice());
        }

        void CurrentContentOnViewRefreshed()
        {
            var state = _currentContent.GetBackgroundState();
            _background.SetState(state);
            _currentContent.RefreshBonusView(_bonusViewController);
        }

        public override void Clear()
        {
            // Cleared slots get a fixed placeholder name in place of the good's tutorial name.
            name = "ShopGood_unknown";
        }

        public void OnSlotClicked()
        {
            Data.ShopGood.TryPurchase();
        }

        public void OnInfoClicked()
        {
            // Goods with their own handler never flip the slot.
            if (_dataTmp.ShopGood.HasOwnInfoButtonHandler())
            {
                _dataTmp.ShopGood.HandleInfoButton();
                return;
            }

            _dataTmp.IsTurned = !_dataTmp.IsTurned;
            Data = _dataTmp;
            _descriptionHolder.gameObject.SetActive(Data.IsTurned);
            _contentHolder.gameObject.SetActive(!Data.IsTurned);
        }
    }
}
