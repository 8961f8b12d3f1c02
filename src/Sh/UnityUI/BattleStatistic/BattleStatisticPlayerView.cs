/*
 * Fills one side of the battle statistic dialog: the header (player, clan or PvE point), the
 * displayed power and the unit list handed to the carousel. Init first resets the header and picks
 * a header by battle type and side. It then computes each unit's share of the side's damage, armor
 * and healing and builds BattleStatisticData rows. Rows are flat or grouped into waves, with a
 * header row per wave. Displayed power is the configured point power when positive, otherwise the
 * sum of non-summon unit powers. ClanInfoView fills a clan emblem and name for either header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.Clans;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units;
using Sh.Units.Power;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.BattleStatistic
{
    [Serializable]
    internal class BattleStatisticPlayerView
    {
        [SerializeField] private Text _power;
        [SerializeField] private RectTransform _powerButtonPosition;
        [SerializeField] private Text _level;
        [SerializeField] private GameObject _levelObject;
        [SerializeField] private Text _playerName;
        [SerializeField] private ClanInfoView _playerClanInfoView;
        [SerializeField] private ClanInfoView _clanInfoView;
        [SerializeField] private ClanEmblemView _clanEmblemPrefab;
        [SerializeField] private BattleStatisticCarousel _carousel;
        [SerializeField] private Text _pvePointName;
        [SerializeField] private GameObject _characterInfoContainer;

        private ClanEmblemView _clanActionEmblem;
        private ClanEmblemView _clanEmblem;

        public Vector3 PowerButtonPosition
        {
            get { return _powerButtonPosition.position; }
        }

        /// <summary>
        /// isAttacker tells whether this view shows the attacking side; it picks both the header
        /// branch and the OpponentInfo that supplies wave infos.
        /// </summary>
        internal void Init(BattleInitialState initialState, ClientBattleStatistic.Types.BattleStatisticCharacterEntry characterEntry, bool isAttacker)
        {
            ResetPlayerInfo();
            int power = 0;
            bool showPower = true;
            // Only the defending side of invasion, portal and PvE battles gets a PvE point header;
            // showPower turns off here so unit rows hide their power, except on festival crusade
            // points.
            if (!isAttacker && (initialState.BattleType == BattleType.INVASION_BATTLE_TYPE || initialState.BattleType == BattleType.PORTAL_BATTLE_TYPE || initialState.BattleType == BattleType.PVE_BATTLE_TYPE || initialState.BattleType == BattleType.PVE_WITH_WAVES_BATTLE_TYPE))
            {
                _pvePointName.gameObject.SetActive(true);

                switch (initialState.BattleType)
                {
                    case BattleType.PORTAL_BATTLE_TYPE:
                        showPower = false;
                        int id = initialState.Defender.Id;
                        // Portal power comes from the level's mob power keyed by the defender id,
                        // and the same id numbers the slot label.
                        power = DataHelper.Portal.GetLevelMobsPower(id);
                        _pvePointName.text = Localization.Get("LID.Portal.Slot.Level", id);
                        break;
                    case BattleType.INVASION_BATTLE_TYPE:
                        // Invasion sets no power, so the header falls back to the summed unit
                        // power computed below.
                        showPower = false;
                        _pvePointName.text = Localization.Get("LID.Invasion.TravelPoint");
                        break;
                    case BattleType.PVE_BATTLE_TYPE:
                    case BattleType.PVE_WITH_WAVES_BATTLE_TYPE:
                        showPower = false;
                        TravelPoint travelPoint = DataHelper.TravelMap.GetTravelPointById(initialState.Defender.Id);
                        power = travelPoint.MobsPower;
                        _pvePointName.text = Localization.Get(initialState.Defender.Name);
                        // On festival points, the travel point's power is replaced by the mob-wave
                        // entry for the owner's throne room grade when the point has one; First
                        // requires an entry for that grade to exist.
                        if (travelPoint.PointType == TravelPoint.Types.Type.FESTIVAL)
                        {
                            TravelZone travelZone = DataHelper.TravelMap.GetTravelZoneFromPoint(travelPoint);
                            EnemyGenerationSettings eventSettings = DataHelper.Festivals.GetFestivalTravelZone(travelZone.ZoneId).EnemySettings;
                            MobWavesPoint mobWavesPoint = eventSettings.MobWavesPointsList.FirstOrDefault(mp => mp.PointId == travelPoint.Id);
                            if(mobWavesPoint!=null)
                            {
                                power = mobWavesPoint.PointPowerByThroneList.First(t => t.Throne == Main.Instance.Session.Owner.ThroneRoomGrade).Value;
                            }
                            // A festival point listed among crusade points shows power again and
                            // fills the player name, level and clan from the defender info.
                            if (eventSettings.CrusadePointsList.Any(c => c.PointId == travelPoint.Id))
                            {
                                showPower = true;
                                InitPlayerInfo(initialState.Defender);
                            }
                        }
                        break;
                }
            }
            else if (initialState.BattleType == BattleType.CLAN_BATTLE_TYPE)
            {
                // Clan battles show only the side's clan; level and character info stay hidden
                // from the reset.
                _clanInfoView.SetClanInfo(_clanEmblemPrefab, isAttacker ? initialState.Attacker.Clan : initialState.Defender.Clan);
            }
            else
            {
                _levelObject.SetActive(true);
                _characterInfoContainer.SetActive(true);
                InitPlayerInfo(isAttacker ? initialState.Attacker : initialState.Defender);
            }

            int allUnitsPower = 0;

            List<BattleStatisticData> dataItems = new List<BattleStatisticData>();
            // The stats list is parallel to UnitsList: entry i belongs to unit i, and both
            // branches below rely on that.
            List<BattleStatisticStats> stats = CalculatePercentsAndTotalValues(characterEntry.UnitsList);

            var wavesInfo = isAttacker ? initialState.Attacker.WaveInfosList : initialState.Defender.WaveInfosList;
            if (wavesInfo == null || wavesInfo.Count == 0)
            {
                for (int i = 0; i < characterEntry.UnitsList.Count; i++)
                {
                    int unitPower = 0;

                    var unit = characterEntry.UnitsList[i];
                    // Summons never show power and add 0 to the side total, since
                    // CreateUnitDataItem gives them zero power.
                    BattleStatisticData unitData = CreateUnitDataItem(unit, stats[i], initialState, unit.IsSummon ? false : showPower, out unitPower);
                    // With no running Game, the non-attacker side counts as enemy; otherwise a
                    // side is enemy when its opponent id differs from the location owner's id.
                    unitData.IsEnemy = Game.Instance == null ? !isAttacker : (isAttacker ? initialState.Attacker : initialState.Defender).Id != Game.Instance.Location.Owner.Id;

                    dataItems.Add(unitData);
                    allUnitsPower += unitPower;
                }
            }
            else
            {
                _carousel.SetupClanWarLayout();

                // Waves are sorted by WaveNum, but headers are numbered consecutively from 1:
                // waves 2 and 5 are shown as 1 and 2.
                var groupedUnits = characterEntry.UnitsList.GroupBy(u => u.WaveNum).OrderBy(g => g.Key);

                int globalWaveNumber = 0;
                foreach (var waveUnits in groupedUnits)
                {
                    if (!waveUnits.Any())
                        continue;

                    int waveNum = waveUnits.Key;
                    // Every WaveNum that occurs among the units needs a matching wave info, since
                    // First throws otherwise.
                    var waveInfo = wavesInfo.First(w => w.WaveNum == waveNum);

                    globalWaveNumber++;

                    dataItems.Add(new BattleStatisticData(globalWaveNumber, waveInfo.Name, waveInfo.Level, waveInfo.Rating));

                    foreach (var unit in waveUnits)
                    {
                        int unitPower = 0;

                        // IndexOf maps the unit back to its position in UnitsList to pick its
                        // stats entry.
                        int index = characterEntry.UnitsList.IndexOf(unit);
                        BattleStatisticData unitData = CreateUnitDataItem(unit, stats[index], initialState, unit.IsSummon ? false : showPower, out unitPower);
                        // As in the flat branch, without a running Game enemy status falls back to
                        // being the non-attacker side.
                        unitData.IsEnemy = Game.Instance == null ? !isAttacker : (isAttacker ? initialState.Attacker : initialState.Defender).Id != Game.Instance.Location.Owner.Id;
                        unitData.IsGroupMember = true;

                        dataItems.Add(unitData);
                        allUnitsPower += unitPower;
                    }

                    // Each group has at least one unit, so the last row added is the wave's final
                    // unit rather than its header.
                    dataItems.Last().IsGroupEnd = true;
                }
            }

            // Example: an invasion defender leaves power at 0, so units of 1200 and 800 display
            // their sum, 2000, formatted by StringUtils.
            _power.text = StringUtils.FormatInt((power <= 0) ? allUnitsPower : power);
            _carousel.Init(dataItems);
        }

        /// <summary>
        /// Finds the unit's battle object among summons or regular objects by id, and First
        /// requires a match. Mobs are rated with PowerHelper.FromMob and other units with
        /// FromBattleObject; summons get zero power.
        /// </summary>
        private BattleStatisticData CreateUnitDataItem(ClientBattleStatistic.Types.BattleStatisticUnit unit, BattleStatisticStats stats, BattleInitialState initialState, bool showPower, out int unitPower)
        {
            var battleObj = unit.IsSummon
                ? initialState.SummonsList.First(s => s.Object.Id == unit.UnitId).Object
                : initialState.ObjectsList.First(o => o.Id == unit.UnitId);
            if (!unit.IsSummon)
            {
                unitPower = battleObj.Unit.Type != BattleUnit.Types.Type.MOB ? PowerHelper.FromBattleObject(battleObj) : PowerHelper.FromMob(battleObj);
            }
            else
            {
                unitPower = 0;
            }

            return new BattleStatisticData(battleObj, unit, stats, showPower);
        }

        /// <summary>
        /// Hides the PvE label, level and character info and clears the power text; the clan views
        /// are not touched here.
        /// </summary>
        internal void ResetPlayerInfo()
        {
            _pvePointName.gameObject.SetActive(false);
            _levelObject.SetActive(false);
            _characterInfoContainer.SetActive(false);
            _power.text = string.Empty;
        }

        private void InitPlayerInfo(OpponentInfo info)
        {
            _playerName.text = info.Name;
            _level.text = info.Level.ToString();
            _playerClanInfoView.SetClanInfo(_clanEmblemPrefab, info.Clan);
        }

        /// <summary>
        /// Sums damage (physical plus magic), armor (physical plus magic) and healing over all
        /// units. Each unit then gets its rounded percent of each sum, or 0 when its own value is
        /// not positive.
        /// </summary>
        private List<BattleStatisticStats> CalculatePercentsAndTotalValues(System.Collections.ObjectModel.ReadOnlyCollection<ClientBattleStatistic.Types.BattleStatisticUnit> unitsList)
        {
            int damageTotal = 0;
            int armorTotal = 0;
            int healingTotal = 0;
            foreach (var unit in unitsList)
            {
                damageTotal += unit.Damage + unit.MagicDamage;
                armorTotal += unit.Armor + unit.MagicArmor;
                healingTotal += unit.Healing;
            }

            int damagePercentsTotal = 0;
            int armorPercentsTotal = 0;
            int healingPercentsTotal = 0;
            List<BattleStatisticStats> statsList = new List<BattleStatisticStats>();
            for (int i = 0; i < unitsList.Count; i++)
            {
                var unit = unitsList[i];
                BattleStatisticStats unitStats = new BattleStatisticStats
                {
                    DamageTotal = damageTotal,
                    ArmorTotal = armorTotal,
                    HealingTotal = healingTotal,
                    DamagePercent = (unit.Damage + unit.MagicDamage <= 0) ? 0 : MathUtils.RoundToInt(100f * (unit.Damage + unit.MagicDamage) / damageTotal),
                    ArmorPercent = (unit.Armor + unit.MagicArmor <= 0) ? 0 : MathUtils.RoundToInt(100f * (unit.Armor + unit.MagicArmor) / armorTotal),
                    HealingPercent = (unit.Healing <= 0) ? 0 : MathUtils.RoundToInt(100f * unit.Healing / healingTotal)
                };

                damagePercentsTotal += unitStats.DamagePercent;
                armorPercentsTotal += unitStats.ArmorPercent;
                healingPercentsTotal += unitStats.HealingPercent;

                statsList.Add(unitStats);
            }

            // Rounding can leave a side's percents summing to something other than 100. One pass
            // then moves the sum one point at a time toward 100, adjusting units with a positive
            // percent in list order, at most once each, and stops once the sum reaches 100.
            // Example: three equal damage dealers at 33 each sum to 99, so the first becomes 34;
            // six equal ones at 17 sum to 102, so the first two become 16.
            if (((damagePercentsTotal > 0) && (damagePercentsTotal != 100)) || ((armorPercentsTotal > 0) && (armorPercentsTotal != 100)) || ((healingPercentsTotal > 0) && (healingPercentsTotal != 100)))
            {
                for (int i = 0; i < statsList.Count; i++)
                {
                    var unit = unitsList[i];

                    if ((damagePercentsTotal > 0) && (damagePercentsTotal != 100))
                    {
                        // sign ends up +1 or -1; the enclosing check excludes a sum of exactly
                        // 100, so the divisor is never zero.
                        int sign = 100 - damagePercentsTotal;
                        sign /= Math.Abs(sign);

                        if ((unit.Damage + unit.MagicDamage > 0) && statsList[i].DamagePercent > 0)
                        {
                            statsList[i].DamagePercent += sign;
                            damagePercentsTotal += sign;
                        }
                    }

                    if ((armorPercentsTotal > 0) && (armorPercentsTotal != 100))
                    {
                        int sign = 100 - armorPercentsTotal;
                        sign /= Math.Abs(sign);

                        if ((unit.Armor + unit.MagicArmor > 0) && statsList[i].ArmorPercent > 0)
                        {
                            statsList[i].ArmorPercent += sign;
                            armorPercentsTotal += sign;
                        }
                    }

                    if ((healingPercentsTotal > 0) && (healingPercentsTotal != 100))
                    {
                        int sign = 100 - healingPercentsTotal;
                        sign /= Math.Abs(sign);

                        if ((unit.Healing > 0) && statsList[i].HealingPercent > 0)
                        {
                            statsList[i].HealingPercent += sign;
                            healingPercentsTotal += sign;
                        }
                    }
                }
            }

            return statsList;
        }

        [Serializable]
        internal class ClanInfoView
        {
            [SerializeField] private RectTransform _clanEmblemContainer;
            [SerializeField] private RectTransform _clanInfo;
            [SerializeField] private Text _clanName;

            /// <summary>
            /// Always shows the clan panel and instantiates a new emblem under the container. A
            /// null clanInfo gives an empty emblem and the empty-clan name in the palette's empty
            /// color; otherwise the emblem shows the clan's standard and the label shows its name.
            /// </summary>
            public void SetClanInfo(ClanEmblemView prefab, ClanInfo clanInfo)
            {
                bool isEmpty = (clanInfo == null);

                _clanInfo.gameObject.SetActive(true);

                if (isEmpty)
                {
                    ClanEmblemView emblem = UnityEngine.Object.Instantiate(prefab, _clanEmblemContainer, false);
                    emblem.InitEmpty();

                    _clanName.text = Localization.Get("LID.Clans.EmptyClan");
                    _clanName.color = Palette.EmptyClanName;
                }
                else
                {
                    ClanEmblemView emblem = UnityEngine.Object.Instantiate(prefab, _clanEmblemContainer, false);
                    emblem.Init(clanInfo.Standard);

                    _clanName.text = clanInfo.Name;
                }
            }
        }
    }
}
