/*
 * Shows one row of the battle statistics carousel: either a group header with wave and player
 * details, or a single unit with its portrait, name, equipment, stat badges and damage,
 * blocked-damage and healing bars. Group members get padding, a frame and a shade, and the group's
 * last member closes the frame and hides the split line. Equipment slot views are pooled across
 * rows: InitEquipment reuses or creates them, and Clear hides them and queues them again. Clicking
 * a slot opens an item info dialog, and clicking the stats opens a tooltip on the statistic
 * dialog.
 */
using System;
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Storage;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.BattleStatistic
{
    public class BattleStatisticCarouselItem : CarouselItem<BattleStatisticData>
    {
        [SerializeField]
        private LayoutGroup _layout;
        [SerializeField]
        private GameObject _unitInfoContainer;
        [SerializeField]
        private GameObject _unitStatsContainer;
        [SerializeField]
        private GameObject _topStatsTooltipAnchor;
        [SerializeField]
        private GameObject _bottomStatsTooltipAnchor;
        [SerializeField]
        private GameObject _shadeObject;
        [SerializeField]
        private GameObject _splitLine;
        [SerializeField]
        private BattleStatisticGroupItem _groupItem;

        [SerializeField]
        private RectTransform _frameContainer;
        [SerializeField]
        private RectTransform _frameImage;

        // unit info panel
        [SerializeField]
        private BattleStatisticUnitSlot _unitSlot;
        [SerializeField]
        private Text _unitName;
        [SerializeField]
        private GameObject _unitNameContainer;

        /// <summary>
        /// Stat badge made of a container object and its text. SetValue hides the container for
        /// zero or negative values and otherwise shows the value formatted by
        /// StringUtils.FormatInt.
        /// </summary>
        [Serializable]
        private class UnitParam
        {
            [SerializeField]
            private GameObject _object;
            [SerializeField]
            private Text _value;

            public void SetValue(int value)
            {
                if (value <= 0)
                {
                    _object.SetActive(false);
                    return;
                }

                _object.SetActive(true);
                _value.text = StringUtils.FormatInt(value);
            }
        }

        // unit info panel end

        // unit stats panel
        [SerializeField]
        private UnitParam _unitPower;
        [SerializeField]
        private UnitParam _unitFighterStat;
        [SerializeField]
        private UnitParam _dodge;
        [SerializeField]
        private UnitParam _criticalStrike;
        [SerializeField]
        private UnitParam _lasthit;
        [SerializeField]
        private UnitParam _revives;
        [SerializeField]
        private RectTransform _unitEquipmentSlotsContainer;
        // unit stats panel end

        [SerializeField]
        private BattleStatisticProgressBar _damage;
        [SerializeField]
        private BattleStatisticProgressBar _blockedDamage;
        [SerializeField]
        private BattleStatisticProgressBar _healing;
        
        // player colors
        [SerializeField]
        private Palette.Battle _blueColor;
        [SerializeField]
        private Palette.Battle _redColor;
        [SerializeField]
        private Palette.Battle _greenColor;

        [SerializeField]
        private Palette.Unit _playerColor;
        [SerializeField]
        private Palette.Unit _playerBackColor;

        [SerializeField]
        private Palette.Unit _enemyColor;
        [SerializeField]
        private Palette.Unit _enemyBackColor;

        [SerializeField]
        private EquipmentRewardSlot _equipmentSlotPrefab;

        /// <summary>
        /// Slot views currently shown in this row. The queue below holds hidden views kept for
        /// reuse by InitEquipment.
        /// </summary>
        private readonly List<EquipmentRewardSlot> _activeEquipments = new List<EquipmentRewardSlot>();
        private readonly Queue<EquipmentRewardSlot> _equipmentsPool = new Queue<EquipmentRewardSlot>();

        public override BattleStatisticData Data { get; protected set; }

        /// <summary>
        /// Only data with IsUnit or IsGroupStart set changes the view. IsUnit is checked first, so
        /// it wins when both are set.
        /// </summary>
        public override void Init(BattleStatisticData data)
        {
            Data = data;

            if (data.IsUnit)
            {
                InitWithUnit();
            }
            else if (data.IsGroupStart)
            {
                InitWithGroupStart();
            }
        }

        private void InitWithUnit()
        {
            // Group members get 10 units of padding on every side, which leaves room for the frame
            // around them. Units outside a group get none.
            var groupPadding = Data.IsGroupMember ? 10 : 0;
            _layout.padding.left = _layout.padding.top = _layout.padding.right = _layout.padding.bottom = groupPadding;

            _groupItem.gameObject.SetActive(false);
            _frameContainer.gameObject.SetActive(Data.IsGroupMember);
            _shadeObject.SetActive(Data.IsGroupMember);
            // For the last member the frame container reaches 10 below the row and the frame image
            // ends at the container's bottom. For other members the container stays flush and the
            // image reaches 20 below it.
            _frameContainer.offsetMin = new Vector2(_frameContainer.offsetMin.x, Data.IsGroupEnd ? -10 : 0);
            _frameImage.offsetMin = new Vector2(_frameImage.offsetMin.x, Data.IsGroupEnd ? 0 : -20);

            _unitInfoContainer.SetActive(true);
            _unitStatsContainer.SetActive(true);
            // The split line is shown between members and hidden after the last member of a group.
            _splitLine.SetActive(!Data.IsGroupEnd);
            
            //unit
            if (Data.BattleUnit.Unit.Type == Sh.ServerInteraction.BattleUnit.Types.Type.MOB)
            {
                // Mobs show no name and no equipment, and they always use the enemy background and
                // foreground colors.
                _unitNameContainer.gameObject.SetActive(false);
                _unitSlot.Init(Data.BattleUnit);
                _unitSlot.InitColor(Palette.GetColor(_enemyBackColor), Palette.GetColor(_enemyColor));
                _unitEquipmentSlotsContainer.gameObject.SetActive(false);
            }
            else if (Data.UnitView != null)
            {
                // Non-mob units use the player background, with a foreground color chosen by side
                // that is shared by the portrait and the name.
                var color = Palette.GetColor(Data.IsEnemy ? _enemyColor : _playerColor);
                _unitSlot.Init(Data.UnitView);
                _unitSlot.InitColor(Palette.GetColor(_playerBackColor), color);
                _unitName.text = Data.UnitView.Name;
                _unitName.color = color;
                _unitNameContainer.gameObject.SetActive(true);

                _unitEquipmentSlotsContainer.gameObject.SetActive(true);
                // Each equipped slot gets a pooled slot view. A weapon also sets the portrait's
                // battle class, so with several weapons the last one decides.
                foreach (var slot in Data.BattleUnit.Unit.SlotsList)
                {
                    var equipment = DataHelper.EquipmentData.GetEquipment(slot.Equipment.EquipmentId);
                    if (equipment.Type == EquipmentType.WEAPON_EQUIPMENT)
                    {
                        var battleClass = equipment.BattleClass;
                        _unitSlot.SetBattleClass(battleClass);
                    }

                    var slotView = InitEquipment(equipment, slot.Equipment);
                    // The view is parented without keeping its world position, and its scale is
                    // then reset to 1.
                    slotView.transform.SetParent(_unitEquipmentSlotsContainer, false);
                    slotView.transform.localScale = Vector3.one;
                }
            }
            
            // params
            _unitPower.SetValue(Data.ShowPower ? Data.Power : 0);
            // A value of 0 hides a badge. The power badge above uses this to disappear when
            // ShowPower is false.
            _unitFighterStat.SetValue(Data.FighterLevel);
            
            // Magic damage comes first when it is at least the physical damage and the two do not
            // sum to zero. For example, 40 physical and 60 magic shows 60 first in blue, while 0
            // and 0 keeps physical first in red.
            var showMagicFirst = Data.Damage <= Data.MagicDamage &&
                Data.Damage + Data.MagicDamage != 0;

            var firstDamage = showMagicFirst ? Data.MagicDamage : Data.Damage;
            var secondDamage = showMagicFirst ? Data.Damage : Data.MagicDamage;
            
            _damage.SetValues(firstDamage, secondDamage, Data.DamagePercent, Data.DamageTotal);
            var firstDamageColor = Palette.GetColor(showMagicFirst ? _blueColor : _redColor);
            var secondDamageColor = Palette.GetColor(showMagicFirst ? _redColor : _blueColor);
            // The third color is taken from whichever damage part is shown first.
            _damage.SetColors(firstDamageColor, secondDamageColor, firstDamageColor);

            // Blocked damage always passes physical then magic. Only the third color follows the
            // larger armor, with the same tie rule as damage: 30 and 30 gives blue, 0 and 0 gives
            // red.
            _blockedDamage.SetValues(Data.Armor, Data.MagicArmor, Data.ArmorPercent, Data.ArmorTotal);
            var armor = Data.Armor <= Data.MagicArmor &&
                Data.Armor + Data.MagicArmor != 0 ? _blueColor : _redColor;
            _blockedDamage.SetColors(Palette.GetColor(_redColor), Palette.GetColor(_blueColor), Palette.GetColor(armor));

            // Healing has a single part, so the second value is 0 and all three colors are green.
            _healing.SetValues(Data.Healing, 0, Data.HealingPercent, Data.HealingTotal);
            _healing.SetColors(Palette.GetColor(_greenColor), Palette.GetColor(_greenColor), Palette.GetColor(_greenColor));
            
            _dodge.SetValue(Data.Dodge);
            _criticalStrike.SetValue(Data.CriticalStrike);
            _lasthit.SetValue(Data.Lasthit);
            _revives.SetValue(Data.Revives);

            // The bars animate only when the data asks for it. BattleStatisticCarousel clears this
            // flag on all its entries once its first Init has run.
            if (Data.ShowAnimation)
            {
                PlayProgressAnimation();
            }
        }

        private void InitWithGroupStart()
        {
            // Group headers get no padding and hide both unit panels. Only the group item is
            // filled, with the wave number, player level, name and rating.
            _layout.padding.left = _layout.padding.top = _layout.padding.right = _layout.padding.bottom = 0;
            
            _groupItem.gameObject.SetActive(true);
            _frameContainer.gameObject.SetActive(false);
            _unitInfoContainer.SetActive(false);
            _unitStatsContainer.SetActive(false);
            _splitLine.SetActive(true);
            _groupItem.Init(Data.WaveNum, Data.PlayerLevel, Data.PlayerName, Data.PlayerRating);
        }

        public void PlayProgressAnimation()
        {
            // The animation passes damage in the same order used in InitWithUnit.
            var showMagicFirst = Data.Damage <= Data.MagicDamage &&
                Data.Damage + Data.MagicDamage != 0;
            _damage.SetProgressAnimated(showMagicFirst ? Data.MagicDamage : Data.Damage,
                showMagicFirst ? Data.Damage : Data.MagicDamage, Data.DamagePercent, Data.DamageTotal, 1.5f);
            // Blocked damage and healing pass their values in the same order as their SetValues
            // calls, and all three bars receive the same 1.5f argument.
            _blockedDamage.SetProgressAnimated(Data.Armor, Data.MagicArmor, Data.ArmorPercent, Data.ArmorTotal, 1.5f);
            _healing.SetProgressAnimated(Data.Healing, 0, Data.HealingPercent, Data.HealingTotal, 1.5f);
        }
 
        private EquipmentRewardSlot InitEquipment(Equipment equipment, EquipmentEntry equipmentEntry)
        {
            // A queued view is reused when one is available. Otherwise a new one is instantiated
            // without a parent, and the caller parents it.
            var newSlot = _equipmentsPool.Count == 0 ? UnityEngine.Object.Instantiate(_equipmentSlotPrefab) : _equipmentsPool.Dequeue();
            newSlot.Init(equipment, equipmentEntry, 1);
            newSlot.SetReceived(true);
            // Offsets the equipment view decorator by (-10, 10) and enlarges it 1.5 times in x and
            // y.
            newSlot.TryCorrectEquipmentViewDecoratorTransform(rectTransform =>
            {
                rectTransform.anchoredPosition = new Vector2(-10f, 10f);
                rectTransform.localScale = new Vector3(1.5f, 1.5f, 1f);
            });
            newSlot.gameObject.SetActive(true);
            _activeEquipments.Add(newSlot);
            // The handler is added here and removed in Clear, so a reused view never carries two
            // subscriptions.
            newSlot.CustomClickHandler += RewardSlotClickHandler;
            return newSlot;
        }

        /// <summary>
        /// Views are moved under this row so they stay alive, hidden, until InitEquipment takes
        /// them from the queue again.
        /// </summary>
        public override void Clear()
        {
            foreach (var activeSlot in _activeEquipments)
            {
                activeSlot.gameObject.SetActive(false);
                activeSlot.CustomClickHandler -= RewardSlotClickHandler;
                activeSlot.transform.SetParent(transform);
                _equipmentsPool.Enqueue(activeSlot);
            }
            _activeEquipments.Clear();
        }

        private void RewardSlotClickHandler(BaseRewardSlot slot)
        {
            // Clicks from other slot types are ignored, as are clicks on a row without unit data.
            var equipmentSlot = slot as EquipmentRewardSlot;
            if (equipmentSlot == null)
            {
                return;
            }
            if (Data == null || Data.BattleUnit == null || Data.BattleUnit.Unit == null)
            {
                return;
            }
            // Only slots with an equipment entry open the info dialog. It shows a candidate built
            // for count 1 alongside the row's unit.
            if (equipmentSlot.EquipmentEntry != null)
            {
                var itemsInfoDialog = Main.Instance.GuiManager.ShowDialog<ItemsInfoDialog>();
                StoredEquipment equipmentCandidate = StoredItemFactory.CreateEquipmentCandidate(equipmentSlot.EquipmentEntry, 1);
                itemsInfoDialog.Init(equipmentCandidate, Data.BattleUnit.Unit);
            }
        }

        public void OnStatsClicked()
        {
            // The tooltip appears only when BattleStatisticDialog is the active dialog. It is
            // placed at the stats container and receives the top and bottom anchor transforms.
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<BattleStatisticDialog>(d => {
                var tooltip = Main.Instance.GuiManager.ShowTooltip<BattleStatisticTooltip>(d, _unitStatsContainer.transform.position);
                tooltip.InitAsStatTooltip(Data, _topStatsTooltipAnchor.transform, _bottomStatsTooltipAnchor.transform);
            });
        }
    }
}
