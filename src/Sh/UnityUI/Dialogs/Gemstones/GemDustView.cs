/*
 * Shows a gem dust stack in a drag slot. Init reads the dust's count, icon and rarity to fill the
 * badge, icon and background, and applies the transparency the data asks for. When a drag starts,
 * the dragged copy is initialised with the same data and its count badge is hidden.
 */
using Sh.Settings;
using Sh.Storage;
using Sh.UnityUI.Dialogs.Components;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    public class GemDustView : GemDragItemView
    {
        [SerializeField]
        private Text _countText;
        
        [SerializeField]
        private GameObject _countObject;

        [SerializeField]
        private Image _background;

        [SerializeField]
        private Image _gemDustIcon;
        
        private CanvasGroup _canvasGroup;
        
        public GemDustData DustData { get; private set; }

        private StoredGemDust GemDust => DustData.GemDust;

        /// <summary>
        /// An existing CanvasGroup is reused if there is one. A newly added group has
        /// blocksRaycasts turned off, so the graphics under it no longer catch pointer raycasts.
        /// </summary>
        private CanvasGroup GetCanvasGroup()
        {
            if(_canvasGroup == null)
            {
                _canvasGroup = GetComponent<CanvasGroup>();
                if (_canvasGroup == null) {
                    _canvasGroup = gameObject.AddComponent<CanvasGroup>();
                    _canvasGroup.blocksRaycasts = false;
                }
            }
            
            return _canvasGroup;
        }
        
        private SlotVisualOptions _options;

        internal override void Init(GemDragItemData data)
        {
            base.Init(data);
            // The cast result is used below without a null check, so data must be a GemDustData.
            this.DustData = data as GemDustData;

            _countText.text = StringUtils.FormatInt(GemDust.Count);
            // Example: a count of 1 hides the badge, while 12 shows it with the formatted number.
            _countObject.SetActive(GemDust.Count > 1);
            _gemDustIcon.sprite = GemDust.GetIcon();
            // Keeps the icon's proportions whatever the size of the Image rect.
            _gemDustIcon.preserveAspect = true;
            _options = SlotVisualOptions.GemstoneFactory;
            SlotBackgroundDecorator.Decorate(_background, _options, GemDust.GetRarity());
            
            GetCanvasGroup().alpha = DustData.ShouldRenderTransparent() ? InactiveStateAlpha : ActiveStateAlpha;
        }

        internal override GemDragItem.GemDragItemType Type()
        {
            return GemDragItem.GemDragItemType.GemDust;
        }
        
        internal override bool IsDraggable() {
            return this.DustData.IsDraggable();
        }

        internal override void OnBeginDrag(GemDragItem dragItem)
        {
            base.OnBeginDrag(dragItem);
            dragItem.Init(DustData);
            // This calls the copy's private HideCounter, which is allowed because both objects are
            // of this class.
            dragItem.GemDustView.HideCounter();
        }

        private void HideCounter()
        {
            _countObject.SetActive(false);
        }

        public void SetReceivedBackground(bool addEmbossBorder)
        {
            // Builds on the options stored by Init, so Init must run first.
            _options = _options.SetBackResource(SlotBackResource.Framed).SetFlag(SlotFlags.WITH_EMBOSS, addEmbossBorder);
            SlotBackgroundDecorator.Decorate(_background, _options, GemDust.GetRarity());
        }
    }
}
