/*
 * Presents one map zone through an IZoneViewBuilder. Init stores the builder and names the
 * objects, then calls Refresh, which needs the builder to be set. Refresh clears the old rows,
 * then picks one of three states. A locked zone shows the builder's locked title without rows. A
 * disabled zone shows the same title plus the disabled overlay. Any other zone shows the tape
 * title with freshly built rows. Finally it toggles the fake space and rebuilds the layout
 * immediately.
 */
using System;
using Scripts.UnityUI.LocationObjectsElements;
using Sh.Quests;
using static Sh.ServerInteraction.TravelMapResponse.Types;
using Sh.UI;
using Sh.UnityUI.Screens.BattleMap;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class ZoneView: MonoBehaviour, IVisibleAnchorUIContent
    {
        [SerializeField]
        private TravelZoneDescription _zoneDescriptionPrefab;

        [SerializeField]
        private Button _button;

        [SerializeField]
        private GameObject _disabledObject;

        [SerializeField]
        private GameObject _descriptionsObject;

        [SerializeField]
        private GameObject _descriptionsContainer;

        [SerializeField]
        private GameObject _descriptionsTitleObject;

        [SerializeField]
        private Text _descriptionsTitleText;

        [SerializeField]
        private GameObject _bottomTitle;
        [SerializeField]
        private Text _bottomTitleText;

        [SerializeField]
        private GameObject _fakeSpace;

        private IZoneViewBuilder _builder;

        public void Init(IZoneViewBuilder builder)
        {
            this._builder = builder;
            this._builder.SetObjectNames(this.gameObject, _button.gameObject);
            this.Refresh();
        }

        public void SetClickHandler(Action callback)
        {
            // A new event replaces the button's whole onClick, so earlier listeners are dropped
            // and only the last callback stays.
            var clickEvent = new Button.ButtonClickedEvent();
            clickEvent.AddListener(callback.Invoke);
            this._button.onClick = clickEvent;
        }

        public void Refresh()
        {
            // The container is cleared first so that repeated Refresh calls rebuild the rows from
            // scratch.
            UIUtils.DestroyChildren(this._descriptionsContainer.transform);
            if (this._builder.IsLocked())
            {
                this.InitTitle(this._builder.LockedTitleType);
                _descriptionsContainer.SetActive(false);
                _disabledObject.SetActive(false);

            }
            else if (this._builder.IsDisabled())
            {
                this.InitTitle(this._builder.LockedTitleType);
                _descriptionsContainer.SetActive(false);
                _disabledObject.SetActive(true);
            }
            else
            {
                this.InitTitle(TitleType.Tape);

                this._builder.BuildDescriptions(this._descriptionsContainer.transform, _zoneDescriptionPrefab);

                // The container is shown only when BuildDescriptions added at least one row.
                _descriptionsContainer.SetActive(_descriptionsContainer.transform.childCount > 0);
            }

            _fakeSpace.SetActive(_builder.IsFakeSpaceEnabled());

            // Forces the layout to rebuild now, so sizes match the objects toggled above within
            // this frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(gameObject.transform as RectTransform);
        }

        private void InitTitle(TitleType titleType)
        {
            // Only Tape and Text are handled. Any other TitleType leaves the title objects
            // unchanged.
            switch (titleType)
            {
                case TitleType.Tape:
                    _bottomTitle.SetActive(false);
                    _descriptionsObject.SetActive(true);
                    _descriptionsTitleObject.SetActive(true);
                    _descriptionsTitleText.text = Localization.Get(this._builder.TitleLid);
                    break;

                case TitleType.Text:
                    // The Text style hides the whole descriptions object and shows the bottom
                    // title in its place.
                    this._descriptionsObject.SetActive(false);
                    this._bottomTitle.SetActive(true);
                    this._bottomTitleText.text = Localization.Get(this._builder.TitleLid);
                    break;
            }
        }


        public void ShowDescriptionsPanel(bool value)
        {
            this._descriptionsObject.gameObject.SetActive(value);
        }

        public void SetVisible(bool value)
        {
            // Toggles the descriptions and the disabled overlay together, whatever state Refresh
            // chose.
            _descriptionsObject.SetActive(value);
            _disabledObject.SetActive(value);
        }
    }
}
