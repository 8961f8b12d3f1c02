/*
 * Runs a panel where the player upgrades one gemstone by feeding it gem dust, previewing the gain
 * and then committing it. The player drops a stone into the gemstone slot, then moves dust onto it
 * from the carousel or the dust slots. Two dictionaries track how much of each dust type is still
 * available and how much is placed on the stone; NewExperience and TargetExperience turn the
 * placed dust into preview numbers, capped at the final level's limit. Every change to the dust
 * counts runs RecalculateGemDust and then UpdateView. Clicking upgrade checks the price, sends the
 * request, deducts resources locally, reselects the upgraded stone and plays a level-by-level
 * progress animation through the nested UpgradeAnimation coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.Checkers;
using Sh.Rooms.Gemstomes;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Storage;
using Sh.UI;
using Sh.UnityUI.Dialogs.Tourney;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.ProgressBars;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;
using Resources = Sh.Settings.Resources;
using ResourceValue = Sh.Settings.Resources.Types.ResourceValue;

namespace Sh.UnityUI.Dialogs.Gemstones.UpgradeGemstones
{
    /// <summary>
    /// Also acts as the GemDustData state checker, so each dust item asks this panel whether it
    /// should look transparent and whether it can be used or dragged.
    /// </summary>
    public class UpgradeGemstonePanel : GemstonesEnchantmentPanel, GemDustData.IStateChecker
    {
        internal override EnchantmentPanelType Type
        {
            get { return EnchantmentPanelType.UpgradeGemstone; }
        }

        
        [SerializeField] private PageTabs.EnchantmentPageControl _tabsControl;
        /// <summary>
        /// The single slot that holds the stone being upgraded; dropping a stone on it calls
        /// SelectGemstone.
        /// </summary>
        [SerializeField] private GemstoneSlot _gemstoneSlot;
        /// <summary>
        /// One slot per dust type; RecalculateGemDust looks up each slot's count by its Type, so
        /// every slot Type must be a gem dust type seeded in _gemDustForUpgrade.
        /// </summary>
        [SerializeField] private DustSlot[] _dustSlots;

        [SerializeField] private GameObject _gemstoneSlotEmpty;
        [SerializeField] private GameObject _gemstoneSlotNotEmpty;

        [SerializeField] private Text _levelText;
        [SerializeField] private GameObject _nextLevelArrow;

        [SerializeField] private Text _nextLevelText;

        /// <summary>
        /// Main bar and value bar are layered: when no level is crossed, the main bar shows the
        /// current experience and the value bar shows the previewed target, so the gap between them
        /// is the gain.
        /// </summary>
        [SerializeField] private ValueProgressBar _mainProgressBar;
        [SerializeField] private ValueProgressBar _mainProgressBarValue;

        /// <summary>
        /// Prefab that UpgradeAnimation instantiates twice, once under each holder, for the
        /// per-level fill effect and the level-done effect.
        /// </summary>
        [SerializeField] [Header("Progressbar animation effect")] private GemstoneAnimatedProgress _progressFxPrefab;
        [SerializeField] private RectTransform _progressFxHolder;
        [SerializeField] private RectTransform _progressDoneFxHolder;
        [SerializeField] private BaseProgressBar _fxProgressBar;

        [Header(" ")] [SerializeField] private GemstoneStatValue _statView;
        [SerializeField] private PriceView _priceView;
        [SerializeField] private GameObject _upgradeButton;

        [SerializeField] private Text _setGemDustText;

        [SerializeField] private Carousel.GemCarousel _gemCarousel;
        [SerializeField] private DragItemBase _rightPanel;
        [SerializeField] private GameObject _gemstoneGlow;
        
        [SerializeField] private Text _warningLabel;
        
        
        private readonly Color _selectDustTextColor = Color.white;
        /// <summary>
        /// Text colour for the prompt once the stone has the maximum experience of its maximum
        /// level.
        /// </summary>
        private readonly Color _maxDustLevelColor = UIUtils.HexToColor("#36F34CFF");

        /// <summary>
        /// Created in Awake, so StopAnimation checks it for null in case it runs earlier.
        /// </summary>
        private UpgradeAnimation _upgradeAnimation;

        // need to track dust & gemstones in storage
        private readonly Dictionary<ResourceType, int> _gemDustInStorage =
            new Dictionary<ResourceType, int>();

        private GemstoneData _selectedGemstone;
        /// <summary>
        /// Dust placed on the selected stone, per type; a unit moves between this map and
        /// _gemDustInStorage, so for each type the two together always equal the resource count
        /// read in ClearSelectedGemDust.
        /// </summary>
        private readonly Dictionary<ResourceType, int> _gemDustForUpgrade =
            new Dictionary<ResourceType, int>();

        /// <summary>
        /// Experience the placed dust would add: each type's experience is summed, then capped at
        /// the room left below the last level's limit. Example: limit 1000, current 900, placed
        /// dust worth 250 gives 100.
        /// </summary>
        private int NewExperience
        {
            get
            {
                var newExp = _gemDustForUpgrade.Sum(s => DataHelper.Gemstones.GetExperienceForGemDust(s.Key, s.Value));
                return Math.Min(newExp,
                    _selectedGemstone.Gemstone.Description.LevelsList.Last().ExperienceLimit -
                    _selectedGemstone.Gemstone.Entry.Experience);
            }
        }

        /// <summary>
        /// Experience the stone would have after upgrading; with the example above, 900 + 100 =
        /// 1000, and the Min keeps it at the last level's limit.
        /// </summary>
        private int TargetExperience
        {
            get
            {
                var newExp = _selectedGemstone.Gemstone.Entry.Experience + NewExperience;
                return Math.Min(newExp, _selectedGemstone.Gemstone.Description.LevelsList.Last().ExperienceLimit);
            }
        }

        /// <summary>
        /// Wires the drop and remove callbacks once, so every later drag, drop and tab switch goes
        /// through this panel's handlers.
        /// </summary>
        private void Awake()
        {
            // Dropping a stone or dust back onto the right-hand panel is how the player deselects
            // it.
            _rightPanel.SetDropAction(DropGemObjectOnRightSlot);

            _gemstoneSlot.OnDropGemstone += SelectGemstone;
            for (var i = 0; i < _dustSlots.Length; i++)
            {
                _dustSlots[i].OnDropGemDust += AddGemDust;
                _dustSlots[i].OnRemoveGemDust += RemoveGemDust;
            }

            _tabsControl.OnTabChanged += OnTabChanged;
            _upgradeAnimation = new UpgradeAnimation(this);
        }

        
        /// <summary>
        /// The room argument is not used; the panel rebuilds itself from the game's current
        /// resources and stones.
        /// </summary>
        internal override void Init([UsedImplicitly] GemstonesRoom gemstonesRoom)
        {
            Init();
        }

        /// <summary>
        /// Stopping here also clears the coroutine handle; otherwise IsStarted would keep returning
        /// true and the next Start would do nothing.
        /// </summary>
        private void OnDisable()
        {
            StopAnimation();
        }

        public override bool HasInfoAndBackButton()
        {
            return true;
        }

        public override void PrepareInfoTooltip(SimpleTooltipWithHeaderLeftAligned tooltip)
        {
            tooltip.Init(Localization.Get("LID.GemstonesDialog.GemstoneUpgrade.Tooltip.Caption"),
                Localization.Get("LID.GemstonesDialog.GemstoneUpgrade.Tooltip.Text"));
        }

        /// <summary>
        /// Reset must come first so that InitGemstones and UpdateView see no selected stone and
        /// freshly read dust counts.
        /// </summary>
        private void Init()
        {
            Reset();
            
            InitGemstones();
            UpdateView();

            _tabsControl.ShowStonesTab();
        }

        /// <summary>
        /// Leaves the panel empty: no stone, every dust type back to its full resource count with
        /// zero placed, and every dust slot cleared.
        /// </summary>
        private void Reset()
        {
            _selectedGemstone = null;
            _gemstoneSlot.Clear();

            _gemDustInStorage.Clear();
            ClearSelectedGemDust();

            ClearDustSlots();
        }

        private void ClearDustSlots()
        {
            for (var i = 0; i < _dustSlots.Length; i++)
            {
                _dustSlots[i].Reset();
            }
        }

        /// <summary>
        /// Reloads each dust type's available count from the game's current resources and zeroes
        /// the placed count. Dust that was placed therefore goes back to the pool, and every dust
        /// type becomes a key in both dictionaries, which the indexers elsewhere rely on.
        /// </summary>
        private void ClearSelectedGemDust()
        {
            _gemDustForUpgrade.Clear();

            var dusts = ResourceTypeExtensions.GetGemDustsCollection();
            for (var i = 0; i < dusts.Count; i++)
            {
                var dustType = dusts[i];
                _gemDustInStorage[dustType] = Game.Instance.Location.OurResources.Current[dustType];
                _gemDustForUpgrade[dustType] = 0;
            }
        }

        private void OnTabChanged(PageTabs.EnchantmentPageControl.InventoryTab tab)
        {
            if (tab == PageTabs.EnchantmentPageControl.InventoryTab.Gemstone)
            {
                _gemCarousel.RefreshWithNewData(GemstonesRows, CarouselRefreshStrategy.ScrollToBegin);
                // The warning label is shared by both tabs, so each branch sets both its
                // visibility and its text.
                _warningLabel.gameObject.SetActive(GemstonesRows.Count == 0); 
                _warningLabel.text = Localization.Get("LID.ModificationGemstones.Gemstones.Empty"); 
            }
            else if (tab == PageTabs.EnchantmentPageControl.InventoryTab.GemDust)
            {
                InitGemDusts();
            }
        }

        /// <summary>
        /// Builds the dust carousel from the available counts, skipping types with zero left and
        /// grouping items five to a row. For example, seven non-empty types give one row of five
        /// and one row of two.
        /// </summary>
        private void InitGemDusts()
        {
            var rows = new List<Carousel.GemCarouselRowData>();
            var row = new List<GemDragItemData>();

            foreach (var dust in _gemDustInStorage)
            {
                if (dust.Value == 0)
                {
                    continue;
                }

                var gemDust = new GemDustData(dust.Key, dust.Value);
                // Registering this panel lets the item ask ShouldRenderTransparent and
                // CanUseAndDrag before it is drawn or dragged.
                gemDust.SetStateChecker(this);
                gemDust.State = GemDustData.StateType.Active;
                gemDust.OnSelect += AddGemDust;
                gemDust.OnRemove += RemoveGemDust;

                row.Add(gemDust);

                if (row.Count == 5)
                {
                    rows.Add(new Carousel.GemCarouselRowData(row));
                    row = new List<GemDragItemData>();
                }
            }

            // Adds the last partial row; without this, any types beyond a multiple of five would
            // not appear.
            if (row.Any())
            {
                rows.Add(new Carousel.GemCarouselRowData(row));
            }

            _gemCarousel.RefreshWithNewData(rows, CarouselRefreshStrategy.ScrollToBegin);

            _warningLabel.gameObject.SetActive(rows.Count == 0);
            _warningLabel.text = Localization.Get("LID.GemstoneUpgrade.NoGemDust");
        }

        protected override void SelectGemstone(GemDragItemData gemstone)
        {
            SelectGemstone(gemstone as GemstoneData, _gemstoneSlot);
        }
        
        protected override void RemoveGemstone(GemDragItemData gemstone)
        {
            RemoveGemstone(gemstone as GemstoneData);
        }

        /// <summary>
        /// A stone counts as active while it is below its final level's experience limit, or when
        /// it is the stone already in the slot, so the selected stone can still be dragged out even
        /// when it is full.
        /// </summary>
        private bool CheckActive(GemstoneData gemstone)
        {
            return gemstone.Gemstone.Description.LevelsList.Last().ExperienceLimit >
                   gemstone.Gemstone.Entry.Experience ||
                   gemstone.IsSelected();
        }

        public override void RefreshBeforeRender(GemstoneData gemstone)
        {
        }

        /// <summary>
        /// Full stones that are not selected are drawn transparent, cannot be dragged and get no
        /// use button.
        /// </summary>
        public override bool ShouldRenderTransparent(GemstoneData gem)
        {
            return !CheckActive(gem);
        }

        public override bool IsDraggable(GemstoneData gem)
        {
            return CheckActive(gem) || gem.IsSelected();
        }

        public override bool ShouldAddUseButton(GemstoneData gem)
        {
            return CheckActive(gem);
        }

        public override bool ShouldShowSimpleTooltipOnClick(GemstoneData gem)
        {
            return false;
        }

        /// <summary>
        /// Never expected to run, because ShouldShowSimpleTooltipOnClick returns false for every
        /// stone.
        /// </summary>
        public override string GetLocalizedSimpleTooltipText(GemstoneData gem)
        {
            Logger.Error("UpgradeGemstonePanel.GetLocalizedSimpleTooltipText should not be called");
            return string.Empty;
        }

        /// <summary>
        /// Switching stones returns the old one to Active before the new one becomes Selected, so
        /// only one stone is marked Selected at a time.
        /// </summary>
        private void SelectGemstone(GemstoneData stone, GemstoneSlot slot)
        {
            if (_selectedGemstone != null)
            {
                _selectedGemstone.SetState(GemstoneData.StateType.Active);
            }

            _selectedGemstone = stone;
            _selectedGemstone.SetState(GemstoneData.StateType.Selected);
            _gemstoneSlot.SetGemstone(stone);

            // if we can remove one gem dust safely - let's remove at least one 
            var removeSelectedDust = CheckCanRemoveOneDustSafely();
            // same for price view
            if (removeSelectedDust || PriceForUpgradeExceedsMaximum())
            {
                // Clearing returns all placed dust to the pool rather than trimming it, and it
                // happens before RecalculateGemDust so the slots show the cleared counts.
                ClearSelectedGemDust();
            }

            RecalculateGemDust();

            UpdateView();

            // After choosing a stone the player usually picks dust next, so the dust tab is shown.
            _tabsControl.ShowDustTab();
        }

        /// <summary>
        /// Compares the price of the previewed gain with the Max amount of that resource, not the
        /// current amount.
        /// </summary>
        private bool PriceForUpgradeExceedsMaximum()
        {
            var price = DataHelperGemstones.GetExperiencePriceForGemstone(_selectedGemstone.Gemstone.Description
                , NewExperience);
            return Game.Instance.Location.OurResources.Max[price.Type] < price.Value;
        }

        /// <summary>
        /// Returns true when, for some placed dust type, taking one unit away would still push the
        /// stone past the final limit, meaning at least one unit is surplus. Example: limit 1000,
        /// current 900, three units of a type worth 80 each; without one unit the total is 160, and
        /// 900 + 160 &gt; 1000, so the result is true. With two units the total would be 80, giving
        /// false.
        /// </summary>
        private bool CheckCanRemoveOneDustSafely()
        {
            var maxLevel =
                _selectedGemstone.Gemstone.Description.LevelsList.Last().ExperienceLimit;

            // if player selected several gems - they may intersect and value to upgrade may become too big
            // suppose player select 14+2+14 gem dust but gemstone value is 10
            // we need to remove 2 gem dusts, not 14

            foreach (var pair in _gemDustForUpgrade)
            {
                if (pair.Value <= 0)
                {
                    continue;
                }

                var newPotentialExp = _gemDustForUpgrade.Sum(s =>
                {
                    if (s.Value == 0)
                    {
                        return 0;
                    }
                    var value = s.Key != pair.Key ? s.Value : s.Value - 1;
                    return DataHelper.Gemstones.GetExperienceForGemDust(s.Key, value);
                });

                if (_selectedGemstone.Gemstone.Entry.Experience + newPotentialExp > maxLevel)
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Also serves as the fallback after a failed upgrade lookup, where it is called with null,
        /// so the stone argument is optional.
        /// </summary>
        private void RemoveGemstone(GemstoneData stone)
        {
            if (stone != null)
            {
                stone.SetState(GemstoneData.StateType.Active);    
            }
            _selectedGemstone = null;
            _gemstoneSlot.Clear();
            Reset();

            // The carousel keeps its scroll position so the player stays where they were in the
            // stone list.
            _gemCarousel.Refresh(CarouselRefreshStrategy.RememberRectIndex);
            UpdateView();
            
            _tabsControl.ShowStonesTab();
        }

        /// <summary>
        /// Pushes the placed counts into the dust slots. The dust carousel is rebuilt only when its
        /// tab is visible, because its items show the remaining storage counts.
        /// </summary>
        private void RecalculateGemDust()
        {
            if (_selectedGemstone == null)
            {
                return;
            }
            
            for (var i = 0; i < _dustSlots.Length; i++)
            {
                _dustSlots[i].SetGemDust(_gemDustForUpgrade[_dustSlots[i].Type]);
            }

            if (_tabsControl.Tab == PageTabs.EnchantmentPageControl.InventoryTab.GemDust)
            {
                InitGemDusts();
            }
        }
        
        /// <summary>
        /// Stopping first means a running upgrade animation never draws over the bars set here.
        /// </summary>
        private void UpdateView()
        {
            StopAnimation();

            _gemstoneSlotEmpty.SetActive(_selectedGemstone == null);
            _gemstoneSlotNotEmpty.SetActive(_selectedGemstone != null);
            _gemstoneGlow.SetActive(_selectedGemstone != null);

            if (_selectedGemstone == null)
            {
                return;
            }

            // Level text shows the current level over the maximum level, for example "3/10".
            _levelText.text = $"{_selectedGemstone.Level.Level}/{_selectedGemstone.MaxLevel.Level}";

            var newLevelIfUpgraded = _selectedGemstone.Gemstone.Description.GetGemstoneLevel(TargetExperience);
            // When the previewed experience reaches a higher level, the bars show progress inside
            // that new level and the next-level text and arrow appear.
            var needToShowNextLevel = newLevelIfUpgraded.Level != _selectedGemstone.Level.Level;

            // currentSize and targetSize hold experience relative to their own level. Example:
            // limit 200, current 50, target 120 gives a main bar at 50/200, a value bar at 120/200
            // and the text "120/200".
            var currentSize = _selectedGemstone.GetExperienceForRender();
            var targetSize = _selectedGemstone.Gemstone.Description.GetGemstoneExperienceForRender(TargetExperience);
            _mainProgressBar.SetText($"{StringUtils.FormatInt(targetSize.CurrentExperience)}/{StringUtils.FormatInt(targetSize.CurrentLevelExperienceLimit)}");

            if (needToShowNextLevel)
            {
                // Main bar shows the partial progress into the new level; the value and effect
                // bars are full, which marks that the current level would be completed.
                _mainProgressBar.SetProgress(targetSize.CurrentLevelExperienceLimit,
                    targetSize.CurrentExperience);
                _mainProgressBarValue.SetProgress(targetSize.CurrentLevelExperienceLimit,
                    targetSize.CurrentLevelExperienceLimit);
                _fxProgressBar.SetProgress(targetSize.CurrentLevelExperienceLimit,
                    targetSize.CurrentLevelExperienceLimit);

                _nextLevelText.text = $"{newLevelIfUpgraded.Level}/{_selectedGemstone.MaxLevel.Level}";
                _nextLevelText.gameObject.SetActive(true);
                _nextLevelArrow.SetActive(true);
            }
            else
            {
                _mainProgressBar.SetProgress(targetSize.CurrentLevelExperienceLimit,
                    currentSize.CurrentExperience);
                _mainProgressBarValue.SetProgress(targetSize.CurrentLevelExperienceLimit,
                    targetSize.CurrentExperience);
                _fxProgressBar.SetProgress(targetSize.CurrentLevelExperienceLimit,
                                       targetSize.CurrentExperience);

                _nextLevelText.gameObject.SetActive(false);
                _nextLevelArrow.SetActive(false);
            }

            var curExp = _selectedGemstone.Gemstone.Entry.Experience;
            // Upgrade is offered only when the placed dust adds experience; otherwise the prompt
            // text takes its place.
            _upgradeButton.SetActive(TargetExperience > curExp);
            _setGemDustText.gameObject.SetActive(TargetExperience <= curExp);
            
            // The prompt asks for dust, unless the stone is already at max experience of its max
            // level, in which case it shows the max-level text in the highlight colour.
            _setGemDustText.text = Localization.Get(!_selectedGemstone.IsOnMaxExperienceForMaxLevel()
                ? "LID.GemstoneUpgrade.SelectDust"
                :"LID.ModificationGemstones.MaxLevel");
            _setGemDustText.color = !_selectedGemstone.IsOnMaxExperienceForMaxLevel()
                ? _selectDustTextColor
                : _maxDustLevelColor;

            // Passing a preview stone with the target experience and an invalid storage index lets
            // the stat view compare the current stats with the upgraded ones; null means there is
            // no gain to compare.
            _statView.UpdateView(_selectedGemstone.Gemstone,
                TargetExperience > curExp
                    ? new StoredGemstone(
                        new GemstoneEntry(_selectedGemstone.Gemstone.Entry.GemstoneId, TargetExperience),
                        StoredItemIndex.Invalid)
                    : null);

            var price = DataHelperGemstones.GetExperiencePriceForGemstone(_selectedGemstone.Gemstone.Description,
                NewExperience);
            // The price shown is recomputed from NewExperience on every refresh, so it tracks each
            // dust change.
            _priceView.Init(price.Type, price.Value, true, true, true);
        }

        /// <summary>
        /// Handles drops onto the right panel. It returns true only when the dropped item is the
        /// selected stone or a selected dust item, which are then removed; any other drop is
        /// refused.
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
            var candidate = gemDragItem.GemstoneView.GemstoneData;
            // Reference equality is used, so only the exact data object in the slot is deselected.
            if (ReferenceEquals(_selectedGemstone, candidate))
            {
              RemoveGemstone(candidate);
              return true;
            }
          }
          else if (gemDragItem.Type == GemDragItem.GemDragItemType.GemDust)
          {
            if (gemDragItem.GemDustView.DustData.State == GemDustData.StateType.Selected)
            {
              RemoveGemDust(gemDragItem.GemDustView.DustData);
              return true;
            }
          }

          return false;
        }

        /// <summary>
        /// Ignored while no stone is selected. When the cap is 0 nothing happens, when it is 1 a
        /// single unit is added at once, and for larger caps a dialog lets the player choose an
        /// amount up to the cap, which it passes back to OnGemDustAdd.
        /// </summary>
        private void AddGemDust(GemDragItemData data)
        {
            var gemDust = (GemDustData) data;

            if (_selectedGemstone == null)
            {
                return;
            }

            var max = GetMaxgemDustItems(gemDust);

            if (max.Cap == 0)
            {
                return;
            }

            if (max.Cap == 1)
            {
                OnGemDustAdd(gemDust.GemDust.Type, 1);
            }
            else
            {
                var dialog = Main.Instance.GuiManager.ShowDialog<ReplaceGemDustDialog>();
                dialog.InitAddDust(gemDust.GemDust.Type, max.Cap, OnGemDustAdd, max.Reason);
            }
        }

        /// <summary>
        /// Returns the smallest of three limits together with the reason for it: units left in
        /// storage, units the resource maximum can still pay for, and units needed to fill the
        /// stone to its max level.
        /// </summary>
        private DustCapWithReason GetMaxgemDustItems(GemDustData data)
        {
            var price = DataHelperGemstones.GetExperiencePriceForGemstone(_selectedGemstone.Gemstone.Description,
                NewExperience);
            // в строке уровней стоимость может быть разной
            var priceWithCorrectType = _selectedGemstone.Gemstone.Description.ExperiencePrice.ValuesList.First();
            
            // leftPrice is how much more of the price resource fits under its Max value. Integer
            // division then turns it into a unit count. Example: leftPrice 500, first listed price
            // value 2, one unit worth 20 experience gives 500 / 40 = 12 units.
            var leftPrice = Game.Instance.Location.OurResources.Max[price.Type] - price.Value;
            var priceExp = DataHelper.Gemstones.GetExperienceForGemDust(data.GemDust.Type, 1);
            var priceCount = leftPrice / (priceWithCorrectType.Value * priceExp);

            var neededCount = DataHelper.Gemstones.GetMaxDustCountForExperience(
                _selectedGemstone.MaxLevel.ExperienceLimit - TargetExperience, data.GemDust.Type);

            var caps = new List<DustCapWithReason>
            {
                new DustCapWithReason {Cap = _gemDustInStorage[data.GemDust.Type], Reason = ReplaceGemDustDialog.TooltipCase.AddMoreThanHas},
                new DustCapWithReason {Cap = priceCount, Reason = ReplaceGemDustDialog.TooltipCase.AddMoreThanPriceAllows},
                new DustCapWithReason {Cap = neededCount, Reason = ReplaceGemDustDialog.TooltipCase.AddMoreThanEnough}
            };
            // Ascending by cap, so caps[0] is the binding limit; when two caps are equal,
            // List.Sort does not guarantee which reason comes first.
            caps.Sort((x, y) => x.Cap - y.Cap);

            return caps[0];
        }

        /// <summary>
        /// Removes a single unit directly when exactly one is placed; otherwise it opens the dialog
        /// with the placed count as the maximum, and the dialog calls OnGemDustRemove.
        /// </summary>
        private void RemoveGemDust(GemDragItemData data)
        {
            var gemDust = (GemDustData) data;

            // акккуратное удаление
            if (_gemDustForUpgrade[gemDust.GemDust.Type] == 1)
            {
                OnGemDustRemove(gemDust.GemDust.Type, 1);
            }
            else
            {
                var dialog = Main.Instance.GuiManager.ShowDialog<ReplaceGemDustDialog>();
                var max = _gemDustForUpgrade[gemDust.GemDust.Type];
                dialog.InitRemoveDust(gemDust.GemDust.Type, max, OnGemDustRemove);
            }
        }

        /// <summary>
        /// Negative counts are ignored, and the count is clamped to what is still in storage, so
        /// the available count never goes below zero. Both dictionaries must already contain the
        /// type, or the indexers throw.
        /// </summary>
        private void OnGemDustAdd(ResourceType type, int count)
        {
            if (count < 0)
            {
                return;
            }

            if (_gemDustInStorage[type] < count)
            {
                count = _gemDustInStorage[type];
            }

            _gemDustInStorage[type] -= count;
            _gemDustForUpgrade[type] += count;

            RecalculateGemDust();
            UpdateView();
        }

        /// <summary>
        /// Mirror of OnGemDustAdd: the count is clamped to what is placed, so the placed count
        /// never goes negative and the moved units return to storage.
        /// </summary>
        private void OnGemDustRemove(ResourceType type, int count)
        {
            if (count < 0)
            {
                return;
            }

            if (_gemDustForUpgrade[type] < count)
            {
                count = _gemDustForUpgrade[type];
            }

            _gemDustInStorage[type] += count;
            _gemDustForUpgrade[type] -= count;

            RecalculateGemDust();
            UpdateView();
        }

        /// <summary>
        /// Passing itself to the checker lets the check dialog retry the click once the player has
        /// enough resources.
        /// </summary>
        public void UpgradeButtonClick()
        {
            var price = DataHelperGemstones.GetExperiencePriceForGemstone(_selectedGemstone.Gemstone.Description,
                NewExperience);

            var additionalPrice = new Resources(new List<ResourceValue> {price});
            var collection = ResourcesCollection.CreateFromData(additionalPrice);
            var check = CheckerCaseFactory.CreateForHasEnoughResources(collection);

            if (!ComplexChecker.CheckAndShowDialog(check, UpgradeButtonClick))
            {
                return;
            }

            Logger.Log("[STORAGE_OPERATION] upgrade gemstone");
            StopAnimation();

            // The animation's start and end points must be captured now, while _selectedGemstone
            // and the placed dust still describe the stone before the upgrade; Reset below clears
            // both.
            _upgradeAnimation.RefreshData();

            var gemstones = DataHelperGemstones.GetExperienceResources(_gemDustForUpgrade);
            GemstonesCommands.SendAddGemstoneExperienceRequest(_selectedGemstone, gemstones, additionalPrice);

            foreach (var pair in _gemDustForUpgrade)
            {
                if (pair.Value == 0)
                {
                    continue;
                }

                // Dust and price are deducted locally right after the request is sent, so the
                // panel and other views already show the spent amounts.
                Game.Instance.Location.OurResources.DeltaResources(pair.Key, -pair.Value);
            }

            Game.Instance.Location.OurResources.DeltaResources(collection.Invert());

            // TargetExperience depends on state that Reset clears, so its value and the old stone
            // are saved first.
            var targetExperience = TargetExperience;
            var previousGemstone = _selectedGemstone;
            GemstonesEnchantmentPanel.ReplaceGemstoneItem(_selectedGemstone, new GemstoneEntry(_selectedGemstone.Gemstone.Entry.GemstoneId, targetExperience), out var newEquipmentEntry);
            Reset();

            InitGemstones();
            // The stone list is rebuilt with new data objects, so the upgraded stone is found
            // again by matching id, experience, location and equipment rather than by reference.
            var newGemstone = Gemstones.FirstOrDefault(s =>
                IsNewGemstoneAfterModification(s, previousGemstone, targetExperience, newEquipmentEntry));

            if (newGemstone == null)
            {
                Logger.Error("UpgradeGemstonePanel.UpgradeButtonClick no new gemstone found");
                RemoveGemstone(null);
                return;
            }
            
            // Selects the upgraded stone with no dust placed, since Reset zeroed every placed
            // count.
            SelectGemstone(newGemstone, _gemstoneSlot);

            var resources = Game.Instance.Location.OurResources;
            var dusts = ResourceTypeExtensions.GetGemDustsCollection().ToList();
            var shouldSwitchToGemstoneTab = newGemstone.IsOnMaxExperienceForMaxLevel() || dusts.All(dust => resources.Current[dust] == 0);
            if (shouldSwitchToGemstoneTab)
            {
                // When the stone is full or no dust of any type is left, the stones tab is shown
                // after a short delay. This runs after SelectGemstone's switch to the dust tab, so
                // the stones tab is the one that stays shown.
                Invoke(nameof(DelayedSelectTab), 0.1f);
            }

            // Started last, because SelectGemstone runs UpdateView, which stops any animation that
            // is running.
            _upgradeAnimation.Start();
        }

        /// <summary>
        /// Matches a rebuilt stone to the one that was upgraded. It must have the same id, the new
        /// experience, the same equipped status and the same unit. Loose stones match on those
        /// alone; equipped stones must also sit in an equipment entry equal to the one returned by
        /// ReplaceGemstoneItem.
        /// </summary>
        private static bool IsNewGemstoneAfterModification(GemstoneData candidate, GemstoneData oldGemstone, int newExperience, 
            [CanBeNull] EquipmentEntry newEquipmentEntry)
        {
            if (candidate.Gemstone.Entry.GemstoneId != oldGemstone.Gemstone.Entry.GemstoneId)
            {
                return false;
            }

            if (candidate.Gemstone.Entry.Experience != newExperience)
            {
                return false;
            }

            if (candidate.IsInEquipment() != oldGemstone.IsInEquipment())
            {
                return false;
            }

            if (candidate.Unit != oldGemstone.Unit)
            {
                return false;
            }

            if (!candidate.IsInEquipment())
            {
                return true;
            }

            if (candidate.Equipment == null)
            {
                Logger.Error("UpgradeGemstonePanel.IsNewGemstoneAfterModification IsInEquipment & Equipment == null");
                return false;
            }
            
            if (newEquipmentEntry == null)
            {
                Logger.Error("UpgradeGemstonePanel.IsNewGemstoneAfterModification gemstones in equipment but no newEquipmentEntry provided");
                return false;
            }
            
            return candidate.Equipment.Entry.Equals(newEquipmentEntry);
        }

        private void DelayedSelectTab()
        {
            _tabsControl.ShowStonesTab();
        }

        private void StopAnimation()
        {
            if (_upgradeAnimation != null)
            {
                _upgradeAnimation.Stop();
            }
        }

        public bool ShouldRenderTransparent()
        {
            return !CanUseAndDrag();
        }

        /// <summary>
        /// With no stone selected dust stays usable; once the selected stone is full, dust items
        /// are drawn transparent and cannot be used.
        /// </summary>
        public bool CanUseAndDrag()
        {
            return _selectedGemstone == null || !_selectedGemstone.IsOnMaxExperienceForMaxLevel();
        }

        /// <summary>
        /// Plays the post-upgrade bar animation on the owner's bars, texts and stat view as a
        /// coroutine on the owner. A non-null _animationRoutined marks it as running, and only one
        /// run is allowed at a time.
        /// </summary>
        private class UpgradeAnimation
        {
            private readonly UpgradeGemstonePanel _owner;
            private DataHelperGemstones.GemstoneExperienceForRender _current;
            private DataHelperGemstones.GemstoneExperienceForRender _next;

            private IEnumerator _animationRoutined;
            private GemstoneAnimatedProgress _progressFx;
            private GemstoneAnimatedProgress _progressDoneFx;

            public UpgradeAnimation(UpgradeGemstonePanel panel)
            {
                _owner = panel;
            }

            /// <summary>
            /// Must be called before the upgrade changes the selection, because _current comes from
            /// the stone's own experience and _next from the owner's TargetExperience.
            /// </summary>
            public void RefreshData()
            {
                if (_owner._selectedGemstone == null)
                {
                    return;
                }

                _current = _owner._selectedGemstone.GetExperienceForRender();
                _next = _owner._selectedGemstone.Gemstone.Description.GetGemstoneExperienceForRender(_owner.TargetExperience);
            }

            private bool IsStarted()
            {
                return _animationRoutined != null;
            }

            public void Start()
            {
                if (IsStarted())
                {
                    return;
                }

                _animationRoutined = AnimationRoutined();
                _owner.StartCoroutine(_animationRoutined);
            }

            /// <summary>
            /// Steps level by level from _current to _next. The 2.6 s budget is split into one
            /// segment per level gained plus one for the final partial fill. Example: two levels
            /// gained gives three segments of about 0.87 s each.
            /// </summary>
            private IEnumerator AnimationRoutined()
            {
                _owner._upgradeButton.SetActive(false);
                _owner._setGemDustText.gameObject.SetActive(false);
                
                _owner._fxProgressBar.SetProgress(_current.CurrentLevelExperienceLimit,
                    _current.CurrentExperience);
                _owner._mainProgressBar.SetProgress(_current.CurrentLevelExperienceLimit,
                    _current.CurrentExperience);
                _owner._mainProgressBarValue.SetProgress(_current.CurrentLevelExperienceLimit,
                    _current.CurrentExperience);
                
                // The stat view is shown at one point below the current level's unclamped limit,
                // which is the top experience of that level.
                var gemstone = new StoredGemstone(
                    new GemstoneEntry(_owner._selectedGemstone.Gemstone.Entry.GemstoneId,
                        _current.ExperienceLimitUnclamped - 1), StoredItemIndex.Invalid);
                _owner._statView.UpdateView(gemstone, null);
                _owner._levelText.text = $"{_current.CurrentLevel}/{_owner._selectedGemstone.MaxLevel.Level}";

                float additionalDuration = 0.25f;

                _progressFx =
                    Instantiate(_owner._progressFxPrefab, _owner._progressFxHolder, false);
                _progressDoneFx =
                    Instantiate(_owner._progressFxPrefab, _owner._progressDoneFxHolder, false);
                // The done effect is created stopped and only starts at the moment each level
                // completes.
                _progressDoneFx.StopAnimation();
                
                var lastFx = false;
                var diff = _next.CurrentLevel - _current.CurrentLevel;
                const float fullDuration = 2.6f;
                var diffDuration = fullDuration / (diff + 1);
                var processedExperience = _current;
                for (var i = 0; i < diff; i++)
                {
                    lastFx = i == diff - 1;

                    _progressFx.StartAnimation();
                    _progressFx.SetRestartTrigger();

                    _owner._fxProgressBar.SetProgressAnimated(processedExperience.CurrentLevelExperienceLimit,
                        processedExperience.CurrentLevelExperienceLimit, diffDuration);
                    _owner._mainProgressBarValue.SetProgressAnimated(processedExperience.CurrentLevelExperienceLimit,
                        processedExperience.CurrentLevelExperienceLimit, diffDuration);

                    // The wait is split into 92% and 8% so the done effect fires just before the
                    // bar finishes filling, and the slow animation is switched on for the last
                    // level crossed.
                    yield return new WaitForSeconds(diffDuration * 0.92f);

                    _progressDoneFx.StartAnimation();
                    _progressDoneFx.SetInterruptTreigger();

                    if (lastFx)
                    {
                        _progressFx.SetSlowAnimation();
                        _progressDoneFx.SetSlowAnimation();
                    }

                    yield return new WaitForSeconds(diffDuration * 0.08f);

                    // Asking for render data at the previous level's unclamped limit moves to the
                    // start of the next level, so the bars restart from 0 with that level's limit.
                    processedExperience = _owner._selectedGemstone.Gemstone.Description.GetGemstoneExperienceForRender(processedExperience.ExperienceLimitUnclamped);
                    _owner._fxProgressBar.SetProgress(processedExperience.CurrentLevelExperienceLimit,
                        0);
                    _owner._mainProgressBar.SetProgress(processedExperience.CurrentLevelExperienceLimit,
                        0);
                    _owner._mainProgressBarValue.SetProgress(processedExperience.CurrentLevelExperienceLimit,
                        0);
                    
                    gemstone = new StoredGemstone(
                        new GemstoneEntry(_owner._selectedGemstone.Gemstone.Entry.GemstoneId,
                            processedExperience.ExperienceLimitUnclamped - 1), StoredItemIndex.Invalid);
                    _owner._statView.UpdateView(gemstone, null);
                    _owner._levelText.text =
                        $"{processedExperience.CurrentLevel}/{_owner._selectedGemstone.MaxLevel.Level}";
                }

                _owner._fxProgressBar.SetProgressAnimated(_next.CurrentLevelExperienceLimit, _next.CurrentExperience,
                    diffDuration);
                _owner._mainProgressBarValue.SetProgressAnimated(_next.CurrentLevelExperienceLimit,
                    _next.CurrentExperience, diffDuration);



                // After the loop, lastFx is true whenever at least one level was crossed, which
                // adds the full 2.6 s so the slow effects can finish; otherwise only 0.25 s is
                // added.
                additionalDuration = lastFx ? fullDuration : additionalDuration;
                yield return new WaitForSeconds(diffDuration + additionalDuration);
                // Unity's overloaded bool check also skips effect objects that have already been
                // destroyed.
                if (_progressFx)
                {
                    _progressFx.StopAnimation();
                }

                if (_progressDoneFx)
                {
                    _progressDoneFx.StopAnimation();
                }

                // The handle is cleared before UpdateView, whose StopAnimation call would
                // otherwise stop this same coroutine from inside itself.
                _animationRoutined = null;
                _owner.UpdateView();
            }

            /// <summary>
            /// Always resets the value bar to the captured start state, even when no animation is
            /// running, then stops the coroutine and both effects if it is started.
            /// </summary>
            public void Stop()
            {
                // just for safe
                _owner._mainProgressBarValue.SetProgress(_current.CurrentLevelExperienceLimit,
                    _current.CurrentExperience);
                if (!IsStarted())
                {
                    return;
                }

                _owner.StopCoroutine(_animationRoutined);
                _animationRoutined = null;

                if (_progressFx != null)
                {
                    _progressFx.StopAnimation();
                }

                if (_progressDoneFx != null)
                {
                    _progressDoneFx.StopAnimation();
                }
            }
        }

        /// <summary>
        /// Pairs a dust-count limit with the dialog reason that is shown when that limit is the one
        /// applied.
        /// </summary>
        private struct DustCapWithReason
        {
            public int Cap;
            public ReplaceGemDustDialog.TooltipCase Reason;
            public static int Sort(DustCapWithReason x, DustCapWithReason y) => x.Cap - y.Cap;
        }
    }
}
