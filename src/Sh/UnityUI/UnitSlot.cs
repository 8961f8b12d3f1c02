/*
 * Holds one unit or none for a workers-row or management-panel slot and keeps its visuals in step.
 * An empty slot hides the stat icon and value. The background has three cases: add-worker prompt,
 * selected, or plain. The slot id is set from outside and is what a click passes to the click
 * action, so callers tell slots apart by that id. Init must run before SetStatValue, because the
 * stat is read from the stored unit.
 */
using System;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// A draggable slot with a unit (or empty) in a room's workers row or in the unit management
    /// panel: the unit's name and one stat with its icon. A click reports the slot id to the
    /// click action; the selected slot is highlighted.
    /// </summary>
    public class UnitSlot : DragItemBase
    {
        public enum UnitSlotType
        {
            WorkersContainerView,
            UnitManagemantPanel,
        }

        [SerializeField] protected Text nameLabel;
        [SerializeField] protected Image classIcon;
        [SerializeField] protected Text classValue;
        [SerializeField] protected Image background;
        [SerializeField] protected GameObject addWorker;

        private Sh.Units.Unit _unit;
        private UnitSlotType _slotType;
        private int _slotId;
        private bool _selected;
        private Action<int> _clickAction;

        protected override void Awake()
        {
            base.Awake();
            Button button = GetComponent<Button>();
            // A Button is added when the prefab has none, so every slot is clickable; Awake runs
            // once per instance, so the listener is added only once.
            if (button == null) button = gameObject.AddComponent<Button>();
            button.onClick.AddListener(SlotClicked);
        }

        public virtual void Init(Sh.Units.Unit unit, UnitSlotType unitSlotType, bool forProduction = false)
        {
            _unit = unit;
            _slotType = unitSlotType;
            nameLabel.text = unit != null ? unit.UnitName : string.Empty;
            // Init always hides the add-worker marker, so a caller that wants it must call
            // ShowAddWorker(true) after Init.
            ShowAddWorker(false);
            SetElementsVisibility();
        }

        public Sh.Units.Unit GetUnit()
        {
            return _unit;
        }

        public int GetUnitId()
        {
            // An empty slot reports id 0.
            return _unit != null ? _unit.Id : 0;
        }

        public UnitSlotType GetSlotType()
        {
            return _slotType;
        }

        public bool IsEmpty()
        {
            return _unit == null;
        }

        public void SetSlotId(int value)
        {
            _slotId = value;
        }

        public int GetId()
        {
            return _slotId;
        }

        public void SetClickAction(Action<int> action)
        {
            _clickAction = action;
        }

        public void ShowAddWorker(bool value)
        {
            if (addWorker != null)
            {
                // The marker shows only on an empty slot, even when true is passed. The colour is
                // refreshed because it depends on whether the marker is active.
                addWorker.SetActive(value && IsEmpty());
            }
            RefreshSelectedColor();
        }

        /// <summary>
        /// Shows the unit's base value of the stat with the stat's icon.
        /// </summary>
        public void SetStatValue(UnitStat stat)
        {
            SetBaseUnitStat(stat);
        }

        public void SelectSlot()
        {
            SetSelected(true);
        }

        public void UnSelectSlot()
        {
            SetSelected(false);
        }

        public virtual void SetSelected(bool value)
        {
            _selected = value;
            RefreshSelectedColor();
        }

        public virtual void SetElementsVisibility()
        {
            classIcon.gameObject.SetActive(!IsEmpty());
            classValue.gameObject.SetActive(!IsEmpty());
            RefreshSelectedColor();
        }

        public virtual void SlotClicked()
        {
            if (_clickAction != null)
            {
                _clickAction(_slotId);
            }
        }

        protected virtual void SetBaseUnitStat(UnitStat stat)
        {
            // An empty slot keeps its old icon and text; SetElementsVisibility hides them anyway.
            if (IsEmpty())
            {
                return;
            }

            classIcon.sprite = Main.Instance.SpriteStorages.UnitStatIcons.GetSpriteByStat(stat);
            classIcon.color = Palette.UnitSlot.ClassIcon;
            // The base stat value is taken as an exact integer, then formatted for display.
            classValue.text = StringUtils.FormatInt(_unit.GetStats().GetBase(stat).ExactInt());
        }

        protected void SetBackColor(Color color)
        {
            if (background != null)
            {
                background.color = color;
            }
        }

        protected void RefreshSelectedColor()
        {
            // The add-worker colour wins over selection, so a selected empty slot with its marker
            // shown still gets the add-worker background. activeSelf is the marker's own flag,
            // which holds even when a parent is inactive.
            if (IsEmpty() && addWorker != null && addWorker.activeSelf)
            {
                SetBackColor(Palette.UnitSlot.AddWorker);
                return;
            }
            SetBackColor(_selected ? Palette.UnitSlot.BackgroundHighlited : Palette.UnitSlot.Background);
        }

        protected virtual void OnDestroy()
        {
        }
    }
}
