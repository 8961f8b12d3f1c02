/*
 * Runs a panel where two matching gems go into two slots, optionally with one gem scroll, to
 * attempt a modification to the next rarity. Drops, slot events, carousel selections and tab
 * changes all go through SelectGemstone/RemoveGemstone and
 * AddGemScrollInSlot/RemoveGemScrollFromSlot. These change the three slots and then call
 * UpdateView, which rebuilds the chance text, hints and result preview. The base class asks
 * CheckActive-based overrides how each carousel gem is drawn, dragged or offered a Use button.
 * OnInsertButtonClick checks the price, deducts resources locally, sends the request and opens a
 * result dialog; closing that dialog calls Init to rebuild everything.
 */
namespace Sh.UnityUI.Dialogs.Gemstones.ModificationGemstone
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Checkers;
    using JetBrains.Annotations;
    using ServerInteraction;
    using Sh.Settings;
    using Sh.Storage;
    using Sh.Utils;
    using Sh.Utils.Log;
    using UnityUI.Dialogs.Gemstones.Carousel;
    using UnityUI.Dialogs.Gemstones.PageTabs;
    using UnityEngine;
    using UnityEngine.UI;

    public class ModificationGemstonePanel : GemstonesEnchantmentPanel
    {
        [SerializeField]
        private EnchantmentPageControl _tabsControl;

        [SerializeField]
        private GemCarousel _gemCarousel;

        [SerializeField]
        private GemstoneSlot _firstGemstoneSlot;

        [SerializeField]
        private GemstoneSlot _secondGemstoneSlot;

        [SerializeField]
        private GemScrollSlot _gemScrollSlot;

        [SerializeField]
        private GameObject _chanceInfo;

        [SerializeField]
        private Text _baseChanceValue;

        [SerializeField]
        private Text _newChanceValue;

        [SerializeField]
        private GameObject _newChanceArrow;

        [SerializeField]
        private GameObject _selectGemstonePanel;

        [SerializeField]
        private Text _secondTargetGemstoneNotFound;

        [SerializeField]
        private NewGemstonePanel _newGemstonePanel;

        [SerializeField]
        private DragItemBase _rightPanel;

        [SerializeField]
        private Text _warningLabel;

        [SerializeField]
        private GameObject _buyGemScrollsButton;

        /// <summary>
        /// Gems at this rarity or above are never eligible. CheckActive, RefreshBeforeRender and
        /// the tooltip lookup all stop early for them.
        /// </summary>
        private static readonly Rarity MAX_GEMSTONE_RARITY = Rarity.LEGENDARY;

        /// <summary>
        /// Holds one entry per owned scroll type. An entry's Count is lowered by one while a scroll
        /// of that type sits in the slot, and the same objects are grouped into carousel rows in
        /// _gemScrollsRows.
        /// </summary>
        private readonly List<GemScrollData> _gemScrolls = new List<GemScrollData>();

        private readonly IList<GemCarouselRowData> _gemScrollsRows = new List<GemCarouselRowData>();

        internal override EnchantmentPanelType Type
        {
            get
            {
                return EnchantmentPanelType.ModificationGemstone;
            }
        }

        /// <summary>
        /// Handlers are attached once per instance. Drops on either gem slot go through
        /// SelectGemstone with the slot fixed, and the right panel takes items dragged back out of
        /// the slots.
        /// </summary>
        private void Awake()
        {
            _rightPanel.SetDropAction(DropGemObjectOnRightSlot);
            _firstGemstoneSlot.OnDropGemstone += (GemstoneData data, GemstoneSlot slot) => { SelectGemstone(data, true); };
            _secondGemstoneSlot.OnDropGemstone += (GemstoneData data, GemstoneSlot slot) => { SelectGemstone(data, false); };
            _gemScrollSlot.OnDropGemScroll += AddGemScrollInSlot;
            _gemScrollSlot.OnRemoveGemScroll += RemoveGemScrollFromSlot;
            _tabsControl.OnTabChanged += OnTabChanged;
            _newGemstonePanel.OnInsertButtonClick += OnInsertButtonClick;
        }

        #region EnchantmentPanel

        internal override void Init(Rooms.Gemstomes.GemstonesRoom gemstonesRoom)
        {
            Init();
        }

        public override bool HasInfoAndBackButton()
        {
            return true;
        }

        public override void PrepareInfoTooltip(global::Sh.UnityUI.Dialogs.Tourney.SimpleTooltipWithHeaderLeftAligned tooltip)
        {
            tooltip.Init(Localization.Get("LID.GemstonesDialog.ModificationGemstones.Tooltip.Caption"), Localization.Get("LID.GemstonesDialog.ModificationGemstones.Tooltip.Text"));
        }

        /// <summary>
        /// Slots are cleared before the gem and scroll lists are rebuilt. UpdateView therefore
        /// starts in the empty "select gemstone" state, and the stones tab is shown last. This same
        /// sequence runs again when the result dialog closes.
        /// </summary>
        private void Init()
        {
            Reset();
            InitGemstones();
            InitGemScrolls();
            UpdateView();
            _tabsControl.ShowStonesTab();
        }

        private void Reset()
        {
            _firstGemstoneSlot.Clear();
            _secondGemstoneSlot.Clear();
            _gemScrollSlot.SetGemScroll(null);
        }

        /// <summary>
        /// The first slot's gem is the target whenever it is filled. The result is null only when
        /// both slots are empty.
        /// </summary>
        private GemstoneData GetTargetData()
        {
            if (_firstGemstoneSlot.Data != null)
            {
                return _firstGemstoneSlot.Data;
            }

            if (_secondGemstoneSlot.Data != null)
            {
                return _secondGemstoneSlot.Data;
            }

            return null;
        }

        /// <summary>
        /// The checks run in order. A gem is refused when it is at max rarity or lacks full
        /// experience for its level. It is accepted when it already sits in a slot, when no target
        /// exists, or when it is selected. Otherwise its description id must match the target's.
        /// With excludeIfSecondStoneFromEquipment set, a second equipped gem beside an equipped
        /// target is refused. Example: the target is equipped and the candidate is an equipped gem
        /// of the same id, so the result is false for rendering and dragging but true for the Use
        /// button.
        /// </summary>
        private bool CheckActive(GemstoneData gemstone, bool excludeIfSecondStoneFromEquipment)
        {
            if (gemstone.Gemstone.GetRarity() >= MAX_GEMSTONE_RARITY)
            {
                return false;
            }

            var targetData = GetTargetData();

            if (!gemstone.IsOnMaxExperienceForCurrentLevel())
            {
                return false;
            }

            if (_firstGemstoneSlot.Data == gemstone || _secondGemstoneSlot.Data == gemstone)
            {
                return true;
            }

            if (targetData == null)
            {
                return true;
            }

            if (gemstone.IsSelected())
            {
                return true;
            }

            if (targetData.Gemstone.Description.Id != gemstone.Gemstone.Description.Id)
            {
                return false;
            }

            return !(excludeIfSecondStoneFromEquipment && targetData.IsInEquipment() && gemstone.IsInEquipment());
        }

        /// <summary>
        /// The flag is reset first, so max-rarity gems stay unmarked. It is then set only for gems
        /// that share the target's GemstoneId and still lack full experience, which marks same-type
        /// gems that need upgrading.
        /// </summary>
        public override void RefreshBeforeRender(GemstoneData gemstone)
        {
            gemstone.ShouldShowOutlineAndLevelValue = false;

            if (gemstone.Gemstone.GetRarity() >= MAX_GEMSTONE_RARITY)
            {
                return;
            }

            var targetData = GetTargetData();
            gemstone.ShouldShowOutlineAndLevelValue = !gemstone.IsOnMaxExperienceForCurrentLevel() && targetData != null && gemstone.Gemstone.Entry.GemstoneId == targetData.Gemstone.Entry.GemstoneId;
        }

        public override bool ShouldRenderTransparent(GemstoneData gem)
        {
            return !CheckActive(gem, true);
        }

        /// <summary>
        /// Selected gems stay draggable even when CheckActive refuses them, so they can be dragged
        /// out again.
        /// </summary>
        public override bool IsDraggable(GemstoneData gem)
        {
            return CheckActive(gem, true) || gem.IsSelected();
        }

        /// <summary>
        /// The Use button skips the equipment exclusion; two equipped gems are instead stopped by
        /// the message in SelectGemstone.
        /// </summary>
        public override bool ShouldAddUseButton(GemstoneData gem)
        {
            return CheckActive(gem, false);
        }

        public override bool ShouldShowSimpleTooltipOnClick(GemstoneData gemstone)
        {
            return GetLocalizedSimpleTooltipState(gemstone) != null;
        }

        public override string GetLocalizedSimpleTooltipText(GemstoneData gemstone)
        {
            return GetLocalizedSimpleTooltipState(gemstone);
        }

        /// <summary>
        /// The other-type hint is checked before the upgrade hint. Null means no hint applies,
        /// which ShouldShowSimpleTooltipOnClick turns into false.
        /// </summary>
        [CanBeNull]
        private string GetLocalizedSimpleTooltipState(GemstoneData gemstone)
        {
            if (gemstone.Gemstone.GetRarity() >= MAX_GEMSTONE_RARITY)
            {
                return null;
            }

            var targetData = GetTargetData();
            if (targetData != null && gemstone.Gemstone.Entry.GemstoneId != targetData.Gemstone.Entry.GemstoneId)
            {
                return Localization.Get("LID.GemstoneView.AnotherTypeGemstoneTooltip");
            }

            if (!gemstone.IsOnMaxExperienceForCurrentLevel())
            {
                return Localization.Get("LID.GemstoneView.UpgradeGemstoneTooltip");
            }

            return null;
        }

        #endregion

        #region InitView

        /// <summary>
        /// Counts come fresh from current resources, and types with a zero count are skipped. Rows
        /// hold five scrolls each. For example, seven owned types give one row of five in the loop,
        /// and the remaining two form a last row after it.
        /// </summary>
        private void InitGemScrolls()
        {
            _gemScrolls.Clear();
            _gemScrollsRows.Clear();

            var rowSlots = new List<GemDragItemData>();
            var allTypes = ResourceTypeExtensions.GetGemScrollsCollection();

            foreach (var type in allTypes)
            {
                var count = Game.Instance.Location.OurResources.Current[type];
                if (count == 0)
                {
                    continue;
                }

                var scroll = new GemScrollData(type, count);
                scroll.State = GemScrollData.StateType.Active;
                scroll.OnSelect += AddGemScrollInSlot;
                scroll.OnRemove += RemoveGemScrollFromSlot;
                _gemScrolls.Add(scroll);

                rowSlots.Add(scroll);

                if (rowSlots.Count == 5)
                {
                    _gemScrollsRows.Add(new GemCarouselRowData(rowSlots));
                    rowSlots = new List<GemDragItemData>();
                }
            }

            if (rowSlots.Any())
            {
                _gemScrollsRows.Add(new GemCarouselRowData(rowSlots));
            }
        }

        /// <summary>
        /// Switching tabs scrolls the carousel back to its start and shows the matching warning
        /// only when the chosen list has no rows.
        /// </summary>
        private void OnTabChanged(EnchantmentPageControl.InventoryTab tab)
        {
            if (tab == EnchantmentPageControl.InventoryTab.Gemstone)
            {
                _gemCarousel.RefreshWithNewData(GemstonesRows, CarouselRefreshStrategy.ScrollToBegin);
                _warningLabel.gameObject.SetActive(GemstonesRows.Count == 0);
                _warningLabel.text = Localization.Get("LID.ModificationGemstones.Gemstones.Empty");
            }
            else if (tab == EnchantmentPageControl.InventoryTab.GemScroll)
            {
                _gemCarousel.RefreshWithNewData(_gemScrollsRows, CarouselRefreshStrategy.ScrollToBegin);
                _warningLabel.gameObject.SetActive(_gemScrollsRows.Count == 0);
                _warningLabel.text = Localization.Get("LID.ModificationGemstones.GemScrolls.Empty");
            }
        }

        /// <summary>
        /// Every optional part is hidden first, then re-shown for the current slots. The buy button
        /// appears only while the scroll slot is empty.
        /// </summary>
        private void UpdateView()
        {
            _gemCarousel.Refresh(CarouselRefreshStrategy.RememberRectIndex);
            _chanceInfo.SetActive(false);
            _selectGemstonePanel.SetActive(false);
            _newGemstonePanel.gameObject.SetActive(false);
            _secondTargetGemstoneNotFound.gameObject.SetActive(false);
            _buyGemScrollsButton.SetActive(_gemScrollSlot.Data == null);

            if (_firstGemstoneSlot.Data == null && _secondGemstoneSlot.Data == null)
            {
                _selectGemstonePanel.SetActive(true);
            }
            else
            {
                _chanceInfo.SetActive(true);
                // Chances are fractions scaled to whole percent. For example, BaseModifyChance
                // 0.35 gives 35, and a scroll Chance of 0.8 adds 80. The sum of 115 is capped to
                // 100 by Mathf.Min.
                int baseChance;
                if (_firstGemstoneSlot.Data != null)
                {
                    baseChance = MathUtils.RoundToInt(_firstGemstoneSlot.Data.Gemstone.Description.BaseModifyChance * 100);
                }
                else if (_secondGemstoneSlot.Data != null)
                {
                    baseChance = MathUtils.RoundToInt(_secondGemstoneSlot.Data.Gemstone.Description.BaseModifyChance * 100);
                }
                else
                {
                    baseChance = 0;
                }

                _baseChanceValue.text = string.Format("{0}%", StringUtils.FormatInt(baseChance));

                _newChanceArrow.SetActive(_gemScrollSlot.Data != null);
                _newChanceValue.gameObject.SetActive(_gemScrollSlot.Data != null);

                if (_gemScrollSlot.Data != null)
                {
                    var finalChance = Mathf.Min(100, baseChance + MathUtils.RoundToInt(_gemScrollSlot.Data.GemScroll.Chance.Chance * 100));
                    _newChanceValue.text = string.Format("{0}%", StringUtils.FormatInt(finalChance));
                }

                // The "second gem not found" hint appears when exactly one slot is filled.
                if (_firstGemstoneSlot.Data != null && _secondGemstoneSlot.Data == null)
                {
                    _secondTargetGemstoneNotFound.gameObject.SetActive(true);
                }
                else if (_firstGemstoneSlot.Data == null && _secondGemstoneSlot.Data != null)
                {
                    _secondTargetGemstoneNotFound.gameObject.SetActive(true);
                }

                // The result preview needs both gems and takes the next rarity from the first
                // slot's description.
                if (_firstGemstoneSlot.Data != null && _secondGemstoneSlot.Data != null)
                {
                    _newGemstonePanel.gameObject.SetActive(true);
                    var nextGemstoneRarity = DataHelper.Gemstones.GetNextGemstoneRarity(_firstGemstoneSlot.Data.Gemstone.Description);
                    _newGemstonePanel.Init(_firstGemstoneSlot.Data, nextGemstoneRarity);
                }
            }
        }

        #endregion

        #region PickGemScrolls

        /// <summary>
        /// Nothing changes unless both gem slots are filled; the view is refreshed either way. Any
        /// slotted scroll is returned first, so only one scroll is held back at a time. The slot
        /// receives a new data object with count 1, and the list entry of that type loses one.
        /// </summary>
        private void AddGemScrollInSlot(GemDragItemData data)
        {
            var gemScroll = (GemScrollData)data;
            if (_firstGemstoneSlot.Data != null && _secondGemstoneSlot.Data != null)
            {
                if (_gemScrollSlot.Data != null)
                {
                    RemoveGemScrollFromSlot(_gemScrollSlot.Data);
                }

                var scroll = _gemScrolls.FirstOrDefault(s => s.GemScroll.Type == gemScroll.GemScroll.Type);
                if (scroll != null)
                {
                    scroll.GemScroll.Count -= 1;
                }

                _gemScrollSlot.SetGemScroll(new GemScrollData(gemScroll.GemScroll.Type, 1));
            }

            UpdateView();
        }

        /// <summary>
        /// Returning a scroll restores one to the list entry of the same type. With an empty slot
        /// only the view refreshes, so repeated removes never raise the count twice.
        /// </summary>
        private void RemoveGemScrollFromSlot(GemDragItemData data)
        {
            var gemScroll = (GemScrollData)data;
            if (_gemScrollSlot.Data != null)
            {
                var scroll = _gemScrolls.FirstOrDefault(s => s.GemScroll.Type == gemScroll.GemScroll.Type);
                if (scroll != null)
                {
                    scroll.GemScroll.Count += 1;
                }

                _gemScrollSlot.SetGemScroll(null);
            }

            UpdateView();
        }

        #endregion

        /// <summary>
        /// Fills the first empty slot. When both slots are filled, the call does nothing.
        /// </summary>
        protected override void SelectGemstone(GemDragItemData data)
        {
            var gemstone = (GemstoneData)data;

            if (_firstGemstoneSlot.Data == null)
            {
                SelectGemstone(gemstone, true);
                return;
            }

            if (_secondGemstoneSlot.Data == null)
            {
                SelectGemstone(gemstone, false);
            }
        }

        /// <summary>
        /// Slots are matched by reference, so a gem that sits in neither slot is ignored.
        /// </summary>
        protected override void RemoveGemstone(GemDragItemData data)
        {
            var gemstone = (GemstoneData)data;
            if (_firstGemstoneSlot.Data == gemstone)
            {
                RemoveGemstone(gemstone, _firstGemstoneSlot);
            }
            else if (_secondGemstoneSlot.Data == gemstone)
            {
                RemoveGemstone(gemstone, _secondGemstoneSlot);
            }
        }

        /// <summary>
        /// When both this gem and the other slot's gem are equipped, a message is shown and nothing
        /// changes. A gem in the target slot is put back to Active first. A gem already in the
        /// opposite slot is moved rather than duplicated: dropping the first slot's gem on the
        /// second empties the first. Once both slots are filled, the scrolls tab opens.
        /// </summary>
        private void SelectGemstone(GemstoneData gemstoneData, bool toFirstSlot)
        {
            var oppositeSlot = toFirstSlot ? _secondGemstoneSlot : _firstGemstoneSlot;
            var slot = toFirstSlot ? _firstGemstoneSlot : _secondGemstoneSlot;

            if (gemstoneData.IsInEquipment() && oppositeSlot.Data != null && oppositeSlot.Data.IsInEquipment() && oppositeSlot.Data != gemstoneData)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ModificationGemstones.StoneFromEquipmentWarning2"));
                return;
            }

            if (slot.Data != null)
            {
                RemoveGemstone(slot.Data, slot);
            }

            if (oppositeSlot.Data == gemstoneData)
            {
                RemoveGemstone(gemstoneData, oppositeSlot);
            }

            gemstoneData.SetState(GemstoneData.StateType.Selected);
            slot.SetGemstone(gemstoneData);

            UpdateView();

            if (_firstGemstoneSlot.Data != null && _secondGemstoneSlot.Data != null)
            {
                _tabsControl.ShowScrollsTab();
            }
        }

        /// <summary>
        /// isTwoSlots is read before Clear so that breaking up a full pair switches back to the
        /// stones tab. When no gem is left, the scroll slot is emptied too.
        /// </summary>
        private void RemoveGemstone(GemstoneData gemstoneData, GemstoneSlot slot)
        {
            gemstoneData.SetState(GemstoneData.StateType.Active);
            var isTwoSlots = _firstGemstoneSlot.Data != null && _secondGemstoneSlot.Data != null;
            slot.Clear();

            if (_firstGemstoneSlot.Data == null && _secondGemstoneSlot.Data == null)
            {
                _gemScrollSlot.SetGemScroll(null);
            }

            if (isTwoSlots)
            {
                if (_firstGemstoneSlot.Data == null || _secondGemstoneSlot.Data == null)
                {
                    _tabsControl.ShowStonesTab();
                }
            }

            UpdateView();
        }

        /// <summary>
        /// Returns true only when the drop was handled: a slotted gem is removed from its slot, or
        /// a selected scroll is returned. Any other item gives false.
        /// </summary>
        private bool DropGemObjectOnRightSlot(DragItemBase dropItem, DragItemBase itemBase)
        {
            var gemDragItem = dropItem as GemDragItem;
            if (gemDragItem == null)
            {
                return false;
            }

            if (gemDragItem.Type == GemDragItem.GemDragItemType.Gemstone)
            {
                var gemstone = gemDragItem.GemstoneView.GemstoneData;
                if (_firstGemstoneSlot.Data == gemstone)
                {
                    RemoveGemstone(gemstone, _firstGemstoneSlot);
                    return true;
                }

                if (_secondGemstoneSlot.Data == gemstone)
                {
                    RemoveGemstone(gemstone, _secondGemstoneSlot);
                    return true;
                }
            }

            if (gemDragItem.Type == GemDragItem.GemDragItemType.GemScroll)
            {
                if (gemDragItem.GemScrollView.ScrollData.State == GemScrollData.StateType.Selected)
                {
                    this.RemoveGemScrollFromSlot(gemDragItem.GemScrollView.ScrollData);
                    _gemScrollSlot.SetGemScroll(null);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Both slots must be filled, since the insert button sits in the preview panel that
        /// UpdateView shows only then. The gem from equipment is the one sent as the kept gem. For
        /// example, if the first is equipped and the second is not, the first is kept; if neither
        /// is equipped, the first is kept. Only the first price entry is charged. A failed check
        /// returns before anything is deducted, and the method passes itself as the check's
        /// callback. The scroll and price are deducted locally before the request is sent.
        /// </summary>
        private void OnInsertButtonClick()
        {
            var gemstoneDataEquipment = !_secondGemstoneSlot.Data.IsInEquipment() ? _firstGemstoneSlot.Data : _secondGemstoneSlot.Data;
            var gemstoneDataNotEquipment = !_secondGemstoneSlot.Data.IsInEquipment() ? _secondGemstoneSlot.Data : _firstGemstoneSlot.Data;
            if (gemstoneDataEquipment.IsInEquipment() && gemstoneDataNotEquipment.IsInEquipment())
            {
                Sh.Utils.Log.Logger.Error("ModificationGemstonePanel.OnInsertButtonClick both gemstones is from equipment");
                return;
            }

            var priceToInsert = new Settings.Resources(new List<Settings.Resources.Types.ResourceValue> { gemstoneDataEquipment.Gemstone.Description.ModifyPrice.ValuesList[0] });

            var checker = CheckerCaseFactory.CreateForHasEnoughResources(ResourcesCollection.CreateFromData(priceToInsert), null);
            if (!ComplexChecker.CheckAndShowDialog(checker, OnInsertButtonClick))
            {
                return;
            }

            ResourceType? gemScroll = null;
            if (_gemScrollSlot.Data != null)
            {
                gemScroll = _gemScrollSlot.Data.GemScroll.Type;
                Game.Instance.Location.OurResources.DeltaResources(gemScroll.Value, -1);
            }

            foreach (var resource in priceToInsert.ValuesList)
            {
                Game.Instance.Location.OurResources.DeltaResources(resource.Type, -resource.Value);
            }

            GemstonesCommands.SendGemstoneModificationRequest(gemstoneDataEquipment, gemstoneDataNotEquipment.Gemstone.Index, gemScroll);

            var dialog = Main.Instance.GuiManager.ShowDialog<ModificationGemstoneResultDialog>();
            dialog.Init(gemstoneDataEquipment, gemstoneDataNotEquipment, ProccessGemstoneModificationResult);
            dialog.OnClose += Init;
        }

        /// <summary>
        /// The second gem is removed from storage by index, and the first is replaced by
        /// gemstonesList[0], which must exist. An optional second entry is added to storage as a
        /// new gem.
        /// </summary>
        private void ProccessGemstoneModificationResult(GemstoneData firstGemstone, GemstoneData secondGemstone, IList<GemstoneEntry> gemstonesList)
        {
            Sh.Utils.Log.Logger.Log("[STORAGE_OPERATION] gemstone modification result");

            Game.Instance.Location.Storage.Remove(secondGemstone.Gemstone.Index, 1);
            EquipmentEntry _;
            ReplaceGemstoneItem(firstGemstone, gemstonesList[0], out _);

            if (gemstonesList.Count == 2)
            {
                var gemstoneItem = StoredItemFactory.CreateGemstoneCandidate(gemstonesList[1], 1);
                Game.Instance.Location.Storage.Add(gemstoneItem);
            }
        }

        /// <summary>
        /// Each click opens a new dialog with its own handler. After a purchase, scrolls are
        /// rebuilt from resources, and the bought type goes into the slot only when both gem slots
        /// are filled.
        /// </summary>
        public void OnBuyGemScrollClicked()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<GemScrollPurchaseDialog>();
            dialog.OnBuyComplete += (Settings.ResourceType gemscroll) =>
            {
                InitGemScrolls();
                UpdateView();

                var scroll = _gemScrolls.FirstOrDefault(element => element.GemScroll.Type == gemscroll);
                if (_firstGemstoneSlot.Data != null && _secondGemstoneSlot.Data != null && scroll != null)
                {
                    AddGemScrollInSlot(scroll);
                }
            };
        }
    }
}
