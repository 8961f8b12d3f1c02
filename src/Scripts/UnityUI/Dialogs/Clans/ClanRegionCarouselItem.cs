/*
 * Row of the clan region picker. Init shows a ClanRegionItem's localized region name, a checkmark
 * when it is selected and a body color chosen by its selection state, and OnClick passes the row's
 * region back through the item's callback.
 */
namespace Scripts.UnityUI.Dialogs.Clans
{
    using Sh;
    using Sh.UnityUI;
    using UnityEngine;
    using UnityEngine.UI;

    public class ClanRegionCarouselItem : CarouselItem<ClanRegionItem>
    {
        [SerializeField]
        private Text _region;
        [SerializeField]
        private GameObject _checkMark;
        [SerializeField]
        private Image _buttonBody;
        
        public override ClanRegionItem Data { get; protected set; }

        public override void Init(ClanRegionItem data)
        {
            Data = data;
            _region.text = Localization.Get(Data.Region.Lid);
            _checkMark.SetActive(data.IsSelected);
            _buttonBody.color = Palette.GetColor(!data.IsSelected ? Palette.Button.Selected : Palette.Button.SelectedAndDisabled);
        }

        public override void Clear()
        {
            _region.text = string.Empty;
        }

        public void OnClick()
        {
            // The null check lets rows be built without a callback, and clicks on them then do
            // nothing.
            if(Data.SelectAction != null)
                Data.SelectAction.Invoke(Data.Region);
        }
    }
}
