/*
 * A spell slot widget that one of several Init methods switches into a mode: locked, filled or
 * empty battle, build, ready, portal, info, queue or use. Each mode toggles the same child
 * objects, frame colour, icon, desaturation and counter, and stores a click action. OnPointerUp
 * fires that click only when no drag was started and the pointer is still over the slot. Dragging
 * runs through DragItemBase: while a drag moves, the nearest slot that IDragCallbacks accepts gets
 * its glow turned on, and the callbacks are told when the drag begins, ends or is dropped onto
 * nothing. Every Init turns drag off, so EnableDrag must be called after Init.
 */
namespace Sh.UnityUI.Dialogs.SpellFactories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sh.Settings;
    using Sh.UI;
    using Sh.Utils.Log;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using Logger = Sh.Utils.Log.Logger;

    public class SpellFactoryUISlot : DragItemBase
    {
        /// <summary>
        /// These two objects are alternates: InitAsLockedBattleSlot shows only the small locked
        /// object, and every other Init hides it and shows the unlocked view.
        /// </summary>
        [SerializeField] private GameObject _unlockedGameObject;
        [SerializeField] private GameObject _smallLockedSlotGameObject;

        /// <summary>
        /// Within the unlocked view, only InitAsEmptyBattleSlot shows the empty object instead of
        /// the full one.
        /// </summary>
        [SerializeField] private GameObject _emptyBattleSlot;
        [SerializeField] private GameObject _full;
        [SerializeField] private Image _icon;
        [SerializeField] private GameObject _lockedIcon;
        [SerializeField] private Image _frame;
        /// <summary>
        /// Palette keys are turned into _frame.color by Palette.GetColor. Battle and build slots
        /// use the selected colour, queue and use slots use the deselected one, and ready and info
        /// slots choose per call.
        /// </summary>
        [SerializeField] private Palette.Background _deselectedFrameColor;
        [SerializeField] private Palette.Background _selectedFrameColor;

        /// <summary>
        /// Only InitAsQueueItem can show the bar, and only when showProgressbar is true;
        /// SetProgressBarValue fills it.
        /// </summary>
        [SerializeField] private GameObject _progressBar;
        [SerializeField] private Text _progressBarLabel;
        [SerializeField] private RectTransform _progressBarImage;

        [SerializeField] private Animator _animator;

        /// <summary>
        /// Lit while another slot's drag has chosen this slot as its current target.
        /// </summary>
        [SerializeField] private GameObject _selectedGlow;

        /// <summary>
        /// Shown only for counts of 2 or more; see SetCount.
        /// </summary>
        [SerializeField] private GameObject _counterObject;
        [SerializeField] private Text _counterText;

        /// <summary>
        /// Set by the Init methods. Filled and empty battle slots both use Battle, and portal
        /// spells use Ready.
        /// </summary>
        public enum SlotType
        {
            LockedBattle,
            Battle,
            Build,
            Ready,
            Queue,
            Use,
            Info,
        }

        /// <summary>
        /// Invoked from OnPointerUp; portal and use slots set it to null, so clicking them does
        /// nothing.
        /// </summary>
        private Action _onClick;
        /// <summary>
        /// Null for locked and empty battle slots, which makes SpellId log an error and return -1;
        /// InitAsPortalSpell does not assign it.
        /// </summary>
        private ISpellProvider _spell;
        private int _battleSlotIndex;

        private IDragCallbacks _dragCallbacks;

        /// <summary>
        /// Held on the slot being dragged: the target slot whose glow it lit, so the glow can be
        /// turned off when the target changes or the drag ends.
        /// </summary>
        private SpellFactoryUISlot _highlightedByDragItem;

        public SlotType Type { get; private set; }

        /// <summary>
        /// Any other Type logs an error and yields -1, so -1 means the property was read on the
        /// wrong kind of slot.
        /// </summary>
        public int BattleSlotIndex
        {
            get
            {
                if (Type != SlotType.Battle)
                {
                    Logger.Error("BattleSlotIndex is valid only for SlotType.Battle");
                    return -1;
                }

                return _battleSlotIndex;
            }
        }

        public int SpellId
        {
            get
            {
                if (_spell == null)
                {
                    Logger.Error("SpellId spell is null");
                    return -1;
                }

                return _spell.GetId();
            }
        }

        /// <summary>
        /// Only this mode takes its click from the handler's ClickOnLockedBattleSlot. SetCount(1)
        /// hides the counter.
        /// </summary>
        public void InitAsLockedBattleSlot(ISpellFactoryUISlotHandler handler)
        {
            DisableDrag();

            _spell = null;
            Type = SlotType.LockedBattle;
            _unlockedGameObject.SetActive(false);
            SetCount(1);
            _smallLockedSlotGameObject.SetActive(true);
            _onClick = handler.ClickOnLockedBattleSlot;
        }

        /// <summary>
        /// The spell provider is looked up from slot.SpellId, and dragDropFunction lets other slots
        /// be dropped here. Drag is disabled here, so the caller enables it afterwards.
        /// </summary>
        public void InitAsBattleSlot(Rooms.SpellFactory.SpellSlot slot, Action onClick, int battleSlotIndex, Func<DragItemBase, DragItemBase, bool> dragDropFunction)
        {
	        _battleSlotIndex = battleSlotIndex;
            SetDropAction(dragDropFunction);

            Type = SlotType.Battle;
            SetDesaturation(false);
            DisableDrag();

            _spell = DataHelper.Spells.GetSpellProvider(slot.SpellId);

            _frame.color = Palette.GetColor(_selectedFrameColor);
            _emptyBattleSlot.SetActive(false);
            _full.SetActive(true);
            _lockedIcon.SetActive(false);
            _progressBar.SetActive(false);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(_spell.GetIcon());

            _smallLockedSlotGameObject.SetActive(false);
            _unlockedGameObject.SetActive(true);
            SetCount(1);

            _onClick = onClick;
        }

        /// <summary>
        /// Has the same layout as a filled battle slot but shows the empty object and clears
        /// _spell, so SpellId returns -1.
        /// </summary>
        public void InitAsEmptyBattleSlot(Action onClick, int battleSlotIndex, Func<DragItemBase, DragItemBase, bool> dragDropFunction)
        {
	        _spell = null;
	        _battleSlotIndex = battleSlotIndex;
            SetDropAction(dragDropFunction);

            Type = SlotType.Battle;
            SetDesaturation(false);
            DisableDrag();

            _frame.color = Palette.GetColor(_selectedFrameColor);
            _emptyBattleSlot.SetActive(true);
            _full.SetActive(false);
            _lockedIcon.SetActive(false);
            _progressBar.SetActive(false);

            _smallLockedSlotGameObject.SetActive(false);
            _unlockedGameObject.SetActive(true);
            SetCount(1);

            _onClick = onClick;
        }

        /// <summary>
        /// A spell that is not unlocked gets the lock icon and desaturated images; no drop action
        /// is set here.
        /// </summary>
        public void InitAsBuildSlot(Spell spell, bool isUnlocked, Action onClick)
        {
            _spell = DataHelper.Spells.GetSpellProvider(spell.Id);

            Type = SlotType.Build;
            DisableDrag();

            _frame.color = Palette.GetColor(_selectedFrameColor);
            _emptyBattleSlot.SetActive(false);
            _full.SetActive(true);
            _lockedIcon.SetActive(!isUnlocked);
            _progressBar.SetActive(false);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(_spell.GetIcon());

            _smallLockedSlotGameObject.SetActive(false);
            SetDesaturation(!isUnlocked);

            _unlockedGameObject.SetActive(true);
            SetCount(1);

            _onClick = onClick;
        }

        /// <summary>
        /// Resolves the provider from Spell.Id and delegates to the overload below.
        /// </summary>
        public void InitAsReadySpell(Spell spell, Action onClick, int count, bool usedInBattle, Func<DragItemBase, DragItemBase, bool> dragDropFunction)
        {
            InitAsReadySpell(DataHelper.Spells.GetSpellProvider(spell.Id), onClick, count, usedInBattle, dragDropFunction);
        }

        /// <summary>
        /// The selected frame marks spells that are used in battle; a count of 2 or more shows the
        /// counter.
        /// </summary>
        public void InitAsReadySpell(ISpellProvider spell, Action onClick, int count, bool usedInBattle, Func<DragItemBase, DragItemBase, bool> dragDropFunction)
        {
            _spell = spell;

            Type = SlotType.Ready;
            SetDesaturation(false);
            DisableDrag();
            SetDropAction(dragDropFunction);

            _frame.color = usedInBattle ? Palette.GetColor(_selectedFrameColor) : Palette.GetColor(_deselectedFrameColor);
            _emptyBattleSlot.SetActive(false);
            _full.SetActive(true);
            _lockedIcon.SetActive(false);
            _progressBar.SetActive(false);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(_spell.GetIcon());

            _smallLockedSlotGameObject.SetActive(false);
            _unlockedGameObject.SetActive(true);
            SetCount(count);

            _onClick = onClick;
        }

        /// <summary>
        /// The icon is loaded by name with no spell provider; the drop action and the click are
        /// both cleared, and the frame colour is not set.
        /// </summary>
        public void InitAsPortalSpell(string spellIcon, int count)
        {
            Type = SlotType.Ready;
            SetDesaturation(false);
            DisableDrag();
            SetDropAction(null);

            _emptyBattleSlot.SetActive(false);
            _full.SetActive(true);
            _lockedIcon.SetActive(false);
            _progressBar.SetActive(false);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(spellIcon);

            _smallLockedSlotGameObject.SetActive(false);
            _unlockedGameObject.SetActive(true);
            SetCount(count);

            _onClick = null;
        }

        /// <summary>
        /// Desaturation is applied last, after the other child objects have been set up.
        /// </summary>
        public void InitAsInfo(Spell spell, bool useSelectedFrame, bool desaturated, Action onClick = null)
        {
            _spell = DataHelper.Spells.GetSpellProvider(spell.Id);

            Type = SlotType.Info;
            DisableDrag();

            _frame.color = useSelectedFrame ? Palette.GetColor(_selectedFrameColor) : Palette.GetColor(_deselectedFrameColor);
            _emptyBattleSlot.SetActive(false);
            _full.SetActive(true);
            _lockedIcon.SetActive(false);
            _progressBar.SetActive(false);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(_spell.GetIcon());

            _smallLockedSlotGameObject.SetActive(false);
            _unlockedGameObject.SetActive(true);
            SetCount(1);

            SetDesaturation(desaturated);

            _onClick = onClick;
        }

        /// <summary>
        /// The progress bar's visibility follows showProgressbar; its fill is set separately
        /// through SetProgressBarValue.
        /// </summary>
        public void InitAsQueueItem(Spell spell, bool showProgressbar, Action onClick)
        {
            _spell = DataHelper.Spells.GetSpellProvider(spell.Id);

            Type = SlotType.Queue;
            SetDesaturation(false);
            DisableDrag();

            _frame.color = Palette.GetColor(_deselectedFrameColor);
            _emptyBattleSlot.SetActive(false);
            _full.SetActive(true);
            _lockedIcon.SetActive(false);
            _progressBar.SetActive(showProgressbar);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(_spell.GetIcon());

            _smallLockedSlotGameObject.SetActive(false);
            _unlockedGameObject.SetActive(true);
            SetCount(1);

            _onClick = onClick;
        }

        /// <summary>
        /// The only mode that sets the inherited _scaleValue; it has no click action.
        /// </summary>
        public void InitAsUseSlot(Spell spell)
        {
            _spell = DataHelper.Spells.GetSpellProvider(spell.Id);

            Type = SlotType.Use;
            SetDesaturation(false);
            DisableDrag();

            _scaleValue = 1.1f;

            _frame.color = Palette.GetColor(_deselectedFrameColor);
            _emptyBattleSlot.SetActive(false);
            _full.SetActive(true);
            _lockedIcon.SetActive(false);
            _progressBar.SetActive(false);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(_spell.GetIcon());

            _smallLockedSlotGameObject.SetActive(false);
            _unlockedGameObject.SetActive(true);
            SetCount(1);
            _onClick = null;
        }

        /// <summary>
        /// Counts below 2, including 0 and negatives, hide the counter; for example, 3 shows the
        /// counter with the text from StringUtils.FormatInt(3).
        /// </summary>
        public void SetCount(int count)
        {
            if (count < 2)
            {
                _counterObject.SetActive(false);
                return;
            }

            _counterObject.SetActive(true);
            _counterText.text = StringUtils.FormatInt(count);
        }

        /// <summary>
        /// _draggable from the base class gates dragging. Without callbacks, IsItemDragDoneSuccess
        /// rejects every target.
        /// </summary>
        public void EnableDrag(IDragCallbacks dragCallbacks)
        {
            _draggable = true;
            _dragCallbacks = dragCallbacks;
        }

        /// <summary>
        /// The callbacks are dropped too, so no target can be accepted and no drag events are
        /// reported.
        /// </summary>
        public void DisableDrag()
        {
            _draggable = false;
            _dragCallbacks = null;
        }

        /// <summary>
        /// The progress is clamped to the range 0 to 1 and used as the bar image's right anchor, so
        /// it fills that fraction of its parent; for example, 1.4 becomes a full bar and -0.2 an
        /// empty one.
        /// </summary>
        public void SetProgressBarValue(float progress, string text)
        {
            progress = Mathf.Min(1f, Mathf.Max(0f, progress));

            _progressBarImage.anchorMax = new Vector2(progress, _progressBarImage.anchorMax.y);
            _progressBarLabel.text = text;
        }

        /// <summary>
        /// Applies the desaturate or default UI material to the images under this slot through
        /// UIUtils.
        /// </summary>
        private void SetDesaturation(bool desaturate)
        {
	        UIUtils.SetImageMaterials(desaturate ? Main.Instance.MaterialsCollection.DesaturateMaterial : Main.Instance.MaterialsCollection.DefaultUIMaterial, gameObject);
        }

        /// <summary>
        /// SetParent with worldPositionStays false keeps the local layout values, and the anchors
        /// are then stretched so the slot fills its parent.
        /// </summary>
        public void AlignToParent(Transform parent)
        {
            transform.SetParent(parent, false);
            RectTransform rectTransform = GetComponent<RectTransform>();
            UIUtils.SetAnchorsToFullRect(rectTransform);
        }

        /// <summary>
        /// A started drag is finished instead of clicked. Otherwise a click counts only if the
        /// event system is not dragging, a click action exists and the pointer is still over this
        /// slot, so releasing elsewhere does nothing. The base handler runs last.
        /// </summary>
        public override void OnPointerUp(PointerEventData eventData)
        {
            if (IsDragStarted())
            {
                FinishDragIfWasStarted();
            }
            else if (!eventData.dragging && _onClick != null && IsPointerUnderThisObject(eventData))
            {
                _onClick.Invoke();
            }

            base.OnPointerUp(eventData);
        }

        /// <summary>
        /// True when the raycast hit this object or any descendant, because GetComponentsInChildren
        /// also returns this object's own transform. If nothing was hit, it logs an error and
        /// returns false.
        /// </summary>
        private bool IsPointerUnderThisObject(PointerEventData eventData)
        {
            if (eventData.pointerCurrentRaycast.gameObject == null)
            {
                Logger.Error("SpellFactoryUISlot.IsPointerUnderThisObject no raycasted gameobject " + Type);
                return false;
            }

            return
                eventData.pointerCurrentRaycast.gameObject == gameObject
                || GetComponentsInChildren<Transform>().Contains(eventData.pointerCurrentRaycast.gameObject.transform);
        }

        /// <summary>
        /// Does nothing when no drag was started; otherwise it reports OnEndDrag and then turns off
        /// the target's glow.
        /// </summary>
        private void FinishDragIfWasStarted()
        {
            if (!IsDragStarted())
            {
                return;
            }

            if (_dragCallbacks != null)
            {
                _dragCallbacks.OnEndDrag(this);
            }

            ClearHighlightedItem();
        }

        public void PlaySelectedAnimation()
        {
            _animator.SetTrigger("Select");
        }

        /// <summary>
        /// Before Troubled is switched on, each slot gets its own random TroubledOffset between 0
        /// and 1.
        /// </summary>
        public void SetTroubledAnimation(bool troubled)
        {
            if (troubled)
            {
                _animator.SetFloat("TroubledOffset", UnityEngine.Random.Range(0f, 1f));
            }

            _animator.SetBool("Troubled", troubled);
        }

        /// <summary>
        /// The dragged copy is anchored at the centre and sized to this slot's current rect, then
        /// moved to the pointer before OnBeginDrag is reported.
        /// </summary>
        protected override void CreateDraggedItem(Vector2 position)
        {
            base.CreateDraggedItem(position);

            Vector2 rectSize = RectTransform.rect.size;
            _draggedItem.RectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            _draggedItem.RectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            _draggedItem.RectTransform.sizeDelta = rectSize;

            _draggedItem.CorrectPosition(position);

            if (_dragCallbacks != null)
            {
                _dragCallbacks.OnBeginDrag(this);
            }
        }

        /// <summary>
        /// Orders the targets nearest first, so RefreshHighlighedItems highlights the closest
        /// acceptable slot.
        /// </summary>
        protected override void SortTargetItems(List<DragItemBase> targetItems, DragItemBase draggedItem)
        {
            SortTargetItemsByNearest(targetItems);
        }

        /// <summary>
        /// DropToNothing is reported only for a failed drop with no target items at all; releasing
        /// over a slot that rejects the drop does not count. The drag is finished before the base
        /// class completes it.
        /// </summary>
        protected override void DragDone(bool dragSuccess)
        {
            if (!dragSuccess && IsDragStarted() && _dragCallbacks != null && DragItemCore.GetTargetItems(this).Count == 0)
            {
                _dragCallbacks.DropToNothing(this);
            }

            FinishDragIfWasStarted();

            base.DragDone(dragSuccess);
        }

        /// <summary>
        /// The highlight is refreshed only while a dragged copy exists and dragging is enabled, and
        /// before the base class moves the copy.
        /// </summary>
        public override void OnDrag(PointerEventData eventData)
        {
            if (_dragging && _draggedItem != null && _draggable)
            {
                RefreshHighlighedItems();
            }

            base.OnDrag(eventData);
        }

        /// <summary>
        /// The first nearest target that passes IsItemDragDoneSuccess is chosen. When it differs
        /// from the current one, the old glow is cleared before the new one is lit, and a null
        /// result just clears it.
        /// </summary>
        private void RefreshHighlighedItems()
        {
            List<DragItemBase> targetItems = DragItemCore.GetTargetItems(this);
            SortTargetItems(targetItems, _draggedItem);

            SpellFactoryUISlot newHighlightedItem = targetItems.FirstOrDefault(item => item is SpellFactoryUISlot && IsItemDragDoneSuccess(item)) as SpellFactoryUISlot;

            if (newHighlightedItem != _highlightedByDragItem)
            {
                ClearHighlightedItem();

                if (newHighlightedItem != null)
                {
                    _highlightedByDragItem = newHighlightedItem;
                    _highlightedByDragItem.SetHighlightedByDrag(true);
                }
            }
        }

        /// <summary>
        /// Rejects anything that is not a slot, the slot itself, a slot with no callbacks, or a
        /// target refused by CanDragToTarget, before applying the base check.
        /// </summary>
        protected override bool IsItemDragDoneSuccess(DragItemBase targetItem)
        {
            SpellFactoryUISlot targetSlot = targetItem as SpellFactoryUISlot;

            if (targetSlot == null || targetSlot == this || _dragCallbacks == null || !_dragCallbacks.CanDragToTarget(this, targetSlot))
            {
                return false;
            }

            return base.IsItemDragDoneSuccess(targetItem);
        }

        private void ClearHighlightedItem()
        {
            if (_highlightedByDragItem == null)
            {
                return;
            }

            _highlightedByDragItem.SetHighlightedByDrag(false);
            _highlightedByDragItem = null;
        }

        private void SetHighlightedByDrag(bool value)
        {
            _selectedGlow.SetActive(value);
        }

        /// <summary>
        /// OnBeginDrag is called from CreateDraggedItem, OnEndDrag from FinishDragIfWasStarted,
        /// CanDragToTarget for each candidate target, and DropToNothing when the slot is released
        /// over no target.
        /// </summary>
        public interface IDragCallbacks
        {
            void OnBeginDrag(SpellFactoryUISlot slot);
            void OnEndDrag(SpellFactoryUISlot slot);
            bool CanDragToTarget(SpellFactoryUISlot dragged, SpellFactoryUISlot target);
            void DropToNothing(SpellFactoryUISlot slot);
        }
    }
}
