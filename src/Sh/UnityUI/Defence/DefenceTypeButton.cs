/*
 * A button for one defence type in an arsenal room, greyed out and labelled with its lock reason
 * while the type is unavailable. Init draws everything from the type record and subscribes to the
 * room's selected-subtype change and the type's unlock event. Both events run Init again with the
 * same data, which clears the old subscriptions first. Clicks report the type id through the
 * callback in Data, and SetSelected recolours the frame and text for the selected state.
 */
using System;
using Sh.Defence;
using UnityEngine;
using UnityEngine.UI;
using Sh.UI;

namespace Sh.UnityUI.Defence
{
    public class DefenceTypeButton : MonoBehaviour
    {
        public class Data
        {
            public readonly IDefenceTypeRecord Type;
            public readonly ArsenalRoom Room;
            public readonly Action<int> SelectClassIdCallback;

            public Data(ArsenalRoom room, IDefenceTypeRecord type, Action<int> selectClassIdCallback)
            {
                Room = room;
                Type = type;
                SelectClassIdCallback = selectClassIdCallback;
            }
        }

        public int TypeId
        {
            get { return _data.Type.Id; }
        }
        [SerializeField]
        private Image _back;
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private Image[] _iconFrame;
        [SerializeField]
        private Text _text;
        [SerializeField]
        private GameObject _lockedIcon;
        [SerializeField]
        private Image _frame;

        private Data _data;

        protected void Awake()
        {
            _lockedIcon.SetActive(false);
        }

        public void Init(Data data)
        {
            Clear();
            _data = data;
            _data.Room.OnSelectedSubtypeChanged += OnSomethingChanged;
            _data.Type.OnUnlocked += OnSomethingChanged;
            _text.text = Localization.Get(data.Type.Data.Name);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(GetIconName());

            // Availability from IsUnlocked drives every colour below: a locked type gets a
            // desaturated icon, disabled text, an underlay background and muted icon frames.
            var available = _data.Type.IsUnlocked().Available;

            Sh.UI.UIUtils.SetImageMaterials(!available ? Main.Instance.MaterialsCollection.DesaturateMaterial : Main.Instance.MaterialsCollection.DefaultUIMaterial, _icon.gameObject);
            _text.color = !available ? Palette.GetColor(Palette.Text.Disabled) : Palette.GetColor(Palette.Text.Common);
            // Init always resets the frame to the unselected colour, so a highlight set by
            // SetSelected is replaced whenever Init reruns.
            _frame.color = Palette.GetColor(Palette.Background.Middle);
            _back.color = !available ? Palette.GetColor(Palette.Background.Underlay) : Palette.GetColor(Palette.Background.Base);
            foreach (var iconFrame in _iconFrame)
                iconFrame.color = !available ? Palette.GetColor(Palette.Background.Middle) :  Palette.GetColor(Palette.Background.Active);

            // Runs last because it overwrites the name set above with the short lock reason when
            // the type is unavailable.
            CheckRestrictions();
        }

        /// <summary>
        /// Uses the icon of the type's selected subtype, falling back to the type's default subtype
        /// when none is selected.
        /// </summary>
        private string GetIconName()
        {
            var selectedSubtype = _data.Type.GetSelectedSubtype();
            return selectedSubtype != null ? selectedSubtype.Data.Icon : DataHelper.DefenceData.GetSubtype(_data.Type.Data.DefaultSubtypeId).Icon;
        }

        public virtual void Clear()
        {
            if (_data == null)
                return;
            // Room is null-checked here, but Type is unsubscribed unconditionally, so Data must
            // always carry a type.
            if (_data.Room != null)
                _data.Room.OnSelectedSubtypeChanged -= OnSomethingChanged;
            _data.Type.OnUnlocked -= OnSomethingChanged;
            _data = null;
        }

        private void OnSomethingChanged()
        {
            // Init receives the reference before its Clear nulls the field, so the same data is
            // re-applied with fresh subscriptions.
            Init(_data);
        }

        protected void OnDestroy()
        {
            Clear();
        }

        public void OnClick()
        {
            _data.SelectClassIdCallback.Invoke(_data.Type.Id);
        }

        public void SetSelected(bool value)
        {
            var available = _data.Type.IsUnlocked().Available;

            _frame.color = !value ? Palette.GetColor(Palette.Background.Middle) : Palette.GetColor(Palette.Elements.ProgressBar);
            // A selected button uses the header text colour whatever its availability. An
            // unselected one falls back to the disabled or common colour.
            _text.color = !value ? !available ? Palette.GetColor(Palette.Text.Disabled) : Palette.GetColor(Palette.Text.Common) : Palette.GetColor(Palette.Text.Header);
        }

        private void CheckRestrictions()
        {
            var result = _data.Type.IsUnlocked();
            _lockedIcon.SetActive(!result.Available);
            _text.text = !result.Available ? result.ShortDescription : Localization.Get(_data.Type.Data.Name);
        }
    }
}
