using System.Collections.Generic;
using System.IO;
using System.Linq;
using BattleEmulation;
using Sh.ServerInteraction;
using Sh.ServerInteraction.OfflineMode.Generators;
using Sh.Settings;
using Xunit;
using AbilityType = Sh.Settings.Ability.Types.Type;
using BattleObject = Sh.ServerInteraction.BattleObject;
using ModifierType = Sh.Settings.BattleModifier.Types.BattleModifierType;
using ObjectAbility = Sh.ServerInteraction.BattleObject.Types.ObjectAbility;
using Side = Sh.ServerInteraction.BattleObject.Types.Side;
using SourceType = Sh.ServerInteraction.BattleObject.Types.AbilitySourceType;

namespace Sh.Tests
{
    /// <summary>
    /// The battle emulation: battles built from messages, computed by BattleCalculator over the
    /// settings the data provider reads, checked through the events they raise; and a battle
    /// played on the battle screen of the running game (Main is one per process: see StartTests).
    /// </summary>
    [Collection("PlayerLoop")]
    public class BattleTests
    {
        // Ability ids of the test settings.
        private const int Walk = 1, Hit = 2, Mend = 3, Blink = 4, Call = 5, Rage = 6, Pick = 7, Splash = 8;
        private const int MobId = 900;
        // The units' weapon: the default weapon item and its tier (as the game's settings hold them).
        private const int WeaponId = 5, WeaponTierId = 2;
        // A default item whose template sets its health bonus outright.
        private const int ArmourId = 6;

        static BattleTests()
        {
            // The battle's own settings readers take the test package (its other readers, the
            // shops and events, are not the battle's and stay unread).
            var reader = new LazyCodedInputStreamReader(Settings());
            foreach (IDataHelperElement element in new IDataHelperElement[]
                     {
                         DataHelper.BattleData, DataHelper.AbilityData, DataHelper.DefenceData, DataHelper.EquipmentData,
                         DataHelper.StatData, DataHelper.Gemstones, DataHelper.Runes, DataHelper.BattleDataProvider
                     })
            {
                element.Clear();
                element.SetDataReader(reader);
            }
        }

        // ---- settings and battle builders ----

        /// <summary>
        /// The test settings; added to the game's own, they leave out what those already hold (the
        /// battle settings, the fighters' stats and armour).
        /// </summary>
        private static byte[] Settings(bool addedToGames = false)
        {
            var stream = new MemoryStream();
            if (!addedToGames)
            {
                Write(stream, 130, new Sh.Settings.BattleSettings(120f, null));
                // The stats the units carry (health has a current value; the others are plain).
                foreach (var stat in new[] { UnitStat.HEALTH, UnitStat.SPEED, UnitStat.FIGHTER, UnitStat.PHYSICAL_ARMOR })
                {
                    Write(stream, 42, new UnitStatDescription(stat, stat.ToString(), 0f, stat == UnitStat.HEALTH, null, "", null, ""));
                }
                Write(stream, 210, new HiddenStatsSettings(UnitStat.FIGHTER, new[]
                {
                    new HiddenStatsSettings.Types.HiddenStatValues(1, null, new[] { new UnitStatValue(UnitStat.PHYSICAL_ARMOR, 100f) })
                }));
                Write(stream, 1194, new EquipmentTier(WeaponTierId, null, null, "weapon", null, null, null, WeaponRole.MELEE_ROLE, null, null, null, null));
            }
            var armourHealth = new ParameterEntry(ParameterEntry.Types.Type.STAT_PARAMETER, null);
            armourHealth.SetExtension(StatParameterEntry.Ext, new StatParameterEntry(new StatValueModifier(UnitStat.HEALTH, new ValueModifier(25, null, null, null, null))));
            Write(stream, 1226, new Equipment(ArmourId, EquipmentType.UNKNOWN_EQUIPMENT, Rarity.COMMON, "weapon", null, null, new EquipmentParameters(new[] { armourHealth }, null, null), null, null, null, null, null, null));
            foreach (var ability in new[]
                     {
                         Ability(Walk, AbilityType.EMPTY, 1.5f, null, Target(TargetType.DISTANCE)),
                         Ability(Hit, AbilityType.DEFAULT_ATTACK, 1.6f, 1f, Target(TargetType.DISTANCE), a => a.SetExtension(DefaultAttackAbility.Ext, new DefaultAttackAbility(null, null, null, null, null))),
                         Ability(Mend, AbilityType.CHANGE_HEALTH, 30f, 2f, Target(TargetType.HEALTHY, TargetTypeTeam.TEAMMATES, true), a => a.SetExtension(ChangeHealthAbility.Ext, ChangeHealthAbility.DefaultInstance)),
                         Ability(Blink, AbilityType.TELEPORT, 30f, 100f, Target(TargetType.AOE_CASTER), a => a.SetExtension(TeleportAbility.Ext, new TeleportAbility(0.5f, new[] { Target(TargetType.DISTANCE, TargetTypeTeam.ENEMY, false, TargetTypeGrade.MOST) }, 3f, null, null))),
                         Ability(Call, AbilityType.SUMMON, 30f, 100f, Target(TargetType.AOE_CASTER), a => a.SetExtension(SummonAbility.Ext, new SummonAbility(3f, null, null))),
                         Ability(Rage, AbilityType.BUFF, 30f, 100f, Target(TargetType.AOE_CASTER), a => a.SetExtension(BuffAbility.Ext, new BuffAbility(false, 100f, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null))),
                         Ability(Pick, AbilityType.DEFAULT_ATTACK, 3f, 1f, Target(TargetType.HEALTHY), a => a.SetExtension(DefaultAttackAbility.Ext, new DefaultAttackAbility(null, null, null, null, null))),
                         Ability(Splash, AbilityType.DEFAULT_ATTACK, 8f, 1f, Target(TargetType.DISTANCE), a => a.SetExtension(DefaultAttackAbility.Ext, new DefaultAttackAbility(null, null, "stone", 20f, false)), 2f),
                     })
            {
                Write(stream, 258, ability);
            }
            return stream.ToArray();
        }

        /// <summary>
        /// One top-level settings entry: the tag the settings readers look for, then the message.
        /// </summary>
        private static void Write<T>(Stream stream, uint tag, Google.ProtocolBuffers.GeneratedMessageLite<T> message)
        {
            var bytes = message.ToByteArray();
            WriteVarint(stream, tag);
            WriteVarint(stream, (uint) bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Two settings packages as one: the settings reader takes each tag as one run of entries.
        /// </summary>
        private static byte[] Merge(params byte[][] packages)
        {
            var runs = new Dictionary<uint, MemoryStream>();
            foreach (var package in packages)
            {
                for (var input = new MemoryStream(package); input.Position < input.Length;)
                {
                    uint tag = ReadVarint(input), length = ReadVarint(input);
                    if (!runs.ContainsKey(tag))
                        runs[tag] = new MemoryStream();
                    WriteVarint(runs[tag], tag);
                    WriteVarint(runs[tag], length);
                    runs[tag].Write(package, (int) input.Position, (int) length);
                    input.Position += length;
                }
            }
            return runs.Values.SelectMany(run => run.ToArray()).ToArray();
        }

        private static uint ReadVarint(Stream stream)
        {
            uint value = 0;
            for (var shift = 0; ; shift += 7)
            {
                var b = stream.ReadByte();
                value |= (uint) (b & 0x7f) << shift;
                if (b < 0x80)
                    return value;
            }
        }

        private static void WriteVarint(Stream stream, uint value)
        {
            for (; value >= 0x80; value >>= 7)
                stream.WriteByte((byte) (value | 0x80));
            stream.WriteByte((byte) value);
        }

        private static TargetSettings Target(TargetType type, TargetTypeTeam team = TargetTypeTeam.ENEMY, bool self = false, TargetTypeGrade grade = TargetTypeGrade.LEAST)
        {
            return new TargetSettings(self, type, team, grade, null, null);
        }

        private static Ability Ability(int id, AbilityType type, float distance, float? cooldown, TargetSettings target, System.Action<Ability> extension = null, float? area = null)
        {
            var ability = new Ability(id, type, 0, 1f, new[] { target }, distance, area, cooldown, 0.5f, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
            if (extension != null)
                extension(ability);
            return ability;
        }

        private static ObjectAbility Use(int objectAbilityId, AbilityEntry entry)
        {
            return new ObjectAbility(objectAbilityId, entry, null, null, SourceType.PRIMARY);
        }

        private static AbilityEntry Damage(int abilityId, int damage)
        {
            var entry = new AbilityEntry(abilityId, null, null);
            entry.SetExtension(DefaultAttackAbilityEntry.Ext, new DefaultAttackAbilityEntry(new[] { new VariableDamage(DamageType.PHYSICAL, new IntRange(damage, damage), null) }, null));
            return entry;
        }

        /// <summary>
        /// A unit placed by its creature behaviour at (x, y) of its zone, walking at speed 4, hitting
        /// for damage every second with its weapon; extra abilities are added after its own.
        /// </summary>
        private static BattleObject Unit(int id, Side side, float x, float y, int health, int damage, int wave = 0, params ObjectAbility[] extra)
        {
            var stats = new[] { new UnitStatValue(UnitStat.HEALTH, health), new UnitStatValue(UnitStat.SPEED, 4f), new UnitStatValue(UnitStat.FIGHTER, 1f) };
            var attack = Damage(Hit, damage);
            var weapon = new ParameterEntry(ParameterEntry.Types.Type.ABILITY_PARAMETER, null);
            weapon.SetExtension(AbilityParameterEntry.Ext, new AbilityParameterEntry(attack, null));
            var unit = new Sh.ServerInteraction.BattleUnit(Sex.MALE, "man", 1f, stats, stats, null,
                new[] { new EquipmentEntry(WeaponId, WeaponTierId, null, new[] { weapon }, null, null, null, null, null) }, "unit" + id, null, null,
                new CreatureBehavior(CreatureBehavior.Types.Type.BOSS, (int) x, (int) y, true), null, MobId, null, null, null, null);
            var abilities = new List<ObjectAbility> { Use(id * 10, new AbilityEntry(Walk, null, null)), Use(id * 10 + 1, attack) };
            abilities.AddRange(extra);
            return new BattleObject(id, side, abilities, wave, null, id, unit, null);
        }

        private static BattleInitialState State(BattleType type, int seed, IEnumerable<BattleObject> objects, IEnumerable<BattleModifier> modifiers = null,
            IEnumerable<BattleInitialState.Types.Summon> summons = null)
        {
            return new BattleInitialState(type, new OpponentInfo(1, "attacker", null, 1), new OpponentInfo(2, "defender", null, 1), null, objects.ToList(), summons?.ToList(), seed, null, null, null,
                modifiers?.ToList(), null, null);
        }

        private static List<BattleEvent> Run(BattleInitialState state, out BattleCalculator calculator)
        {
            calculator = BattleCalculator.InitBattleCalculator(state, DataHelper.BattleDataProvider, null);
            calculator.AutoCalculateFight();
            var events = new List<BattleEvent>();
            for (var i = 0; i < calculator.BattleEvents.Count; i++)
                events.Add(calculator.BattleEvents[i]);
            return events;
        }

        private static List<BattleEvent> Run(BattleInitialState state)
        {
            return Run(state, out _);
        }

        private static BattleResultType Result(List<BattleEvent> events)
        {
            return ((BattleEventBattleDone) events.Last()).Result;
        }

        private static IEnumerable<BattleObject> TwoSides(int attackerDamage, int defenderDamage)
        {
            return new[]
            {
                Unit(1, Side.ATTACKER, 6, 0, 40, attackerDamage), Unit(2, Side.ATTACKER, 5, 2, 40, attackerDamage), Unit(3, Side.ATTACKER, 5, -2, 40, attackerDamage),
                Unit(4, Side.DEFENDER, 12, 0, 40, defenderDamage), Unit(5, Side.DEFENDER, 13, 2, 40, defenderDamage), Unit(6, Side.DEFENDER, 13, -2, 40, defenderDamage),
            };
        }

        // ---- job 1: a battle is computed ----

        [Fact]
        public void Battle_RunsToItsEnd_RaisingItsEvents_TheSameForTheSameSeed()
        {
            BattleCalculator calculator;
            var events = Run(State(BattleType.PVP_BATTLE_TYPE, 7, TwoSides(15, 5)), out calculator);

            Assert.Equal(6, events.OfType<BattleEventUnitCreate>().Count());
            Assert.Contains(events, e => e.Type == BattleEventType.UnitMoveBegin);
            Assert.Contains(events, e => e.Type == BattleEventType.AbilityUse);
            Assert.Contains(events, e => e is BattleEventAbilityResult r && r.Result == AbilityResultAction.Types.Result.HIT && r.Damage.Value == 15);
            Assert.Equal(new[] { 4, 5, 6 }, events.OfType<BattleEventUnitDeath>().Select(e => e.UnitId).OrderBy(id => id));
            Assert.Equal(BattleResultType.WIN, Result(events));
            // The result the game reports: the outcome and the events as turns.
            var result = calculator.GetBattleResult();
            Assert.Equal(BattleResultType.WIN, result.Result);
            Assert.Equal(events.Count - 1, result.TurnsList.Count);

            var again = Run(State(BattleType.PVP_BATTLE_TYPE, 7, TwoSides(15, 5)));
            Assert.Equal(events.Select(Describe), again.Select(Describe));
            Assert.NotEqual(events.Select(Describe), Run(State(BattleType.PVP_BATTLE_TYPE, 8, TwoSides(15, 5))).Select(Describe));
        }

        // ---- job 2: the battle screen plays a battle ----

        [Fact]
        public void BattleScreen_PlaysTheBattleToItsEnd_ThenReturnsToTheLocation()
        {
            StartOnOwnServer();
            var state = new BattleInitialState(BattleType.PVP_BATTLE_TYPE, new OpponentInfo(Game.Id, "attacker", null, 1), new OpponentInfo(2, "defender", null, 1),
                null, TwoSides(15, 5).ToList(), null, 7, null, "FOREST", null, null, null, null);
            Main.Instance.SceneController.GoToBattle(Sh.Battle.BattleData.CreateWithInitialState(state), ResourcesCollection.CreateEmpty());

            // The screen played the events through to the battle's end, with no error window, and shows its result.
            Assert.False(FightToTheEnd());
            Assert.True(Main.Instance.BattleState.IsInBattle());
            Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<Sh.UnityUI.Screens.BattleEndScreen>());
            var result = Main.Instance.Session.LastBattleResult.Get();
            Assert.Equal(BattleResultType.WIN, result.Result);
            Assert.Equal(Run(state).Count - 1, result.TurnsList.Count);

            GoBackFromTheEndScreen();
            Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<Sh.UnityUI.Screens.MainScreen>());
            Assert.False(Main.Instance.BattleState.IsInBattle());

            // The replay of a battle the player defended and lost shows the player's own rating change.
            var defended = new BattleInitialState(BattleType.PVP_BATTLE_TYPE, new OpponentInfo(2, "attacker", null, 1), new OpponentInfo(Game.Id, "defender", null, 1),
                null, TwoSides(15, 5).ToList(), null, 7, null, "FOREST", null, null, null, null);
            Run(defended, out var calculator);
            var replay = new BattleResult(defended, BattleResultType.WIN, calculator.GetBattleResult().TurnsList,
                new OpponentChanges(12, null, null, null, null, null), new OpponentChanges(-7, null, null, null, null, null), null, null);
            Main.Instance.SceneController.GoToBattle(Sh.Battle.BattleData.CreateForReplay(replay), ResourcesCollection.CreateEmpty());
            Assert.False(FightToTheEnd());
            Assert.Equal("-7", Main.Instance.ScreenManager.GetScreen<Sh.UnityUI.Screens.BattleEndScreen>().GetComponentsInChildren<UnityEngine.UI.Text>(true)
                .Single(text => text.name == "_ratingText").text);
            GoBackFromTheEndScreen();
        }

        [Fact]
        public void TravelPointBattle_IsFoughtToItsEnd_AndShownOnTheEndScreen()
        {
            StartOnOwnServer();
            // The new player's units carry their base stats: fighter level 1 and full health.
            Assert.All(Game.Instance.Location.Units, unit => Assert.Equal(new[] { 1, 100 },
                new[] { unit.GetStats().GetBase(UnitStat.FIGHTER).RoundedInt(), unit.GetStats().GetBase(UnitStat.HEALTH).RoundedInt() }));
            // A fireball made in the spell factory (for diamonds) is put in battle slot 0.
            var factory = Game.Instance.Location.Rooms.Select(room => room.GetSpellFactory()).First(item => item != null);
            factory.StartProduction(global::Server.GameServer.FireballSpellId);
            factory.ForceProduction(0);
            factory.PlaceSpellToSlot(global::Server.GameServer.FireballSpellId, 0);
            var resources = Game.Instance.Location.OurResources.Current;
            int gold = resources.Opt(ResourceType.GOLD), food = resources.Opt(ResourceType.FOOD);
            // Zone 1 of the battle map, its point 4 (under no invasion): its travel info, Go.
            Main.Instance.Session.TravelMap.ShowZoneMap(global::Server.GameServer.TravelZoneId);
            Main.Instance.ScreenManager.GetScreen<Sh.UnityUI.Screens.BattleMapScreen>().GetComponentsInChildren<Sh.UI.BattleMap.TravelPointView>(true)
                .Single(view => view.name == "TravelPoint4").HandleClick();
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.Dialogs.TravelInfoDialog>(dialog => dialog.OnGoButtonClick()));

            // The server's fighter beats the point's weaker guard with its weapon's attack, doing its
            // whole damage, and no error window shows. The slot's fireball has its button on the
            // battle screen: tapped in the fight, the player (object 0) casts it at the guard for its
            // grade's damage (20 at grade 1), and the guard's death drops the used spell again.
            Sh.UnityUI.Screens.AbilityButton fireball = null;
            Assert.False(FightToTheEnd(() =>
            {
                var button = UnityEngine.Resources.FindObjectsOfTypeAll<Sh.UnityUI.Screens.AbilityButton>().FirstOrDefault(b => b.OnAbility != null);
                if (button != null)
                {
                    fireball = button;
                    button.OnButton();
                }
            }));
            Assert.Equal(1000, fireball.Id);
            Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<Sh.UnityUI.Screens.BattleEndScreen>());
            var result = Main.Instance.Session.LastBattleResult.Get();
            Assert.Equal(BattleResultType.WIN, result.Result);
            Assert.Contains(result.TurnsList, t => t.Action.Type == BaseAction.Types.Type.UNIT_DEATH && t.ObjectId == 2);
            Assert.Contains(result.TurnsList, t => t.Action.Type == BaseAction.Types.Type.ABILITY_RESULT
                                                   && t.Action.GetExtension(AbilityResultAction.Ext).DamagesList.Any(d => d.Value == 10));
            Assert.Contains(result.TurnsList, t => t.Action.Type == BaseAction.Types.Type.ABILITY_RESULT && t.ObjectId == BattleCalculator.PlayerId
                                                   && t.Action.GetExtension(AbilityResultAction.Ext).DamagesList.Any(d => d.Value == 20));
            Assert.Contains(result.TurnsList, t => t.Action.Type == BaseAction.Types.Type.DROP_ABILITY);
            // The result went to the server; its answer (the point's reward) is in the result the end
            // screen shows and in the session, with the travel price taken.
            var reward = result.AttackerChanges.RewardsList.Single().GetExtension(ResourcesReward.Ext).Resources.ValuesList.Single();
            Assert.Equal(ResourceType.GOLD, reward.Type);
            Assert.Equal(global::Server.GameServer.TravelPointRewardGold, reward.Value);
            AssertWonPointKept(gold, food);
            // Its statistics from the end screen: both sides, the point's title on the defender's.
            Main.Instance.ScreenManager.GetScreen<Sh.UnityUI.Screens.BattleEndScreen>().StatisticClick();
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.BattleStatistic.BattleStatisticDialog>(dialog => Assert.Contains(
                dialog.GetComponentsInChildren<UnityEngine.UI.Text>(true), text => text.name == "_pvePointName" && text.text == Localization.Get("LID.TravelPoint.4"))));
            Main.Instance.GuiManager.CloseActiveDialogs();

            // The server kept it: after the location's reload, the same resources, the point passed and
            // the win counted by the day's battles quest and the battles achievement.
            GoBackFromTheEndScreen();
            Assert.True(Main.Instance.ScreenManager.IsCurrentScreen<Sh.UnityUI.Screens.MainScreen>());
            AssertWonPointKept(gold, food);
            Assert.True(Main.Instance.Session.TravelMap.PvE.IsTravelPointPassed(4));
            Assert.False(Main.Instance.Session.TravelMap.PvE.IsTravelPointPassed(1));
            Assert.Equal(1, Game.Instance.Location.Quests.DailyQuests.QuestEntryList.Single(quest => quest.Id == 2).Progress);
            Assert.Equal(1, Main.Instance.Session.Achievements.GetAchievement(2).Progress);
        }

        private static void AssertWonPointKept(int gold, int food)
        {
            var resources = Game.Instance.Location.OurResources.Current;
            Assert.Equal(gold + global::Server.GameServer.TravelPointRewardGold, resources.Opt(ResourceType.GOLD));
            Assert.Equal(food - global::Server.GameServer.TravelPointFoodPrice, resources.Opt(ResourceType.FOOD));
        }

        // ---- job 3: the battle test cases run ----

        [Fact]
        public void BattleTestCases_RunThroughTheServersCustomBattle_AndReportTheirResults()
        {
            StartOnOwnServer();

            // As the start's --battle-tests option runs them: each case's description and result.
            var lines = new List<string>();
            bool done = false;
            BattleTest.BattleTestRunner.RunAll(lines.Add, () => done = true);
            float deadline = UnityEngine.Time.realtimeSinceStartup + 30f;
            UnityEngine.PlayerLoop.Run(() => done || UnityEngine.Time.realtimeSinceStartup > deadline);

            // Each case checks the settings' abilities and items it names (UseChanceTest,
            // WeaponRoleTest, ZeroCooldownTest).
            Assert.Equal(new[]
            {
                "Здесь описание теста: passed",
                "Абилки используются только в соответствии с прописанным Weapon role: passed",
                "Абилки с настроенным кд 0 должны кастоваться не чаще чем раз в 1 сек.: passed",
            }, lines);

            // A case that asks after a unit not in its battle fails with that reason, with no error.
            var errorShown = false;
            UnityEngine.Application.LogCallback onLog = (message, stackTrace, type) => errorShown |= type == UnityEngine.LogType.Exception;
            UnityEngine.Application.logMessageReceived += onLog;
            var missing = new AbilityOnMissingUnit();
            done = false;
            missing.Init(() => done = true);
            deadline = UnityEngine.Time.realtimeSinceStartup + 30f;
            UnityEngine.PlayerLoop.Run(() => done || UnityEngine.Time.realtimeSinceStartup > deadline);
            UnityEngine.Application.logMessageReceived -= onLog;
            Assert.Equal("Unit with id 3 not found;", missing.FailReason);
            Assert.False(errorShown);
        }

        private class AbilityOnMissingUnit : BattleTest.BattleTestCase
        {
            protected override void SetTestDescription() => TestDescription = "";
            protected override void SetBattleUnits()
            {
                AddUnit(Side.ATTACKER, "FIGHTER/100", string.Empty, "7770071");
                AddUnit(Side.DEFENDER, "FIGHTER/100", string.Empty, "7770072");
            }
            protected override void ExecuteTest() => IsAbilityOnUnit(3, 7770071);
        }

        /// <summary>
        /// Runs frames until the battle's end screen shows; true when an error window showed on the
        /// way (the game shows one for every exception that reaches the log).
        /// </summary>
        // The server stand-in hands out the game's settings with the battle's own added; it stays
        // up, the game goes on with it after the test (as StartTests' server does).
        private static void StartOnOwnServer()
        {
            var data = new DirectoryInfo(System.AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(data.FullName, "Sh.csproj")))
                data = data.Parent;
            var server = new global::Server.GameServer(FreePort(), Merge(File.ReadAllBytes(Path.Combine(data.FullName, "data", "settings.bin")), Settings(true)));
            server.Start();
            Assert.True(StartGame(server.Url, Path.Combine(data.FullName, "data", "Resources")));
        }

        private static void GoBackFromTheEndScreen()
        {
            bool back = false;
            Main.Instance.SceneController.OnGameInitComplete += () => back = true;
            UnityEngine.Object.FindObjectOfType<Sh.UnityUI.Screens.BattleEndScreen>().BackClicked();
            float deadline = UnityEngine.Time.realtimeSinceStartup + 30f;
            UnityEngine.PlayerLoop.Run(() => back || UnityEngine.Time.realtimeSinceStartup > deadline);
        }

        private static bool FightToTheEnd(System.Action eachFrame = null)
        {
            var errorShown = false;
            UnityEngine.Application.LogCallback onLog = (message, stackTrace, type) => errorShown |= type == UnityEngine.LogType.Exception;
            UnityEngine.Application.logMessageReceived += onLog;
            // Frames run as fast as they go (the battle's time is theirs), until the end screen or a
            // generous deadline in real time: the server's answers come in real time.
            float deadline = UnityEngine.Time.realtimeSinceStartup + 60f;
            while (!Main.Instance.ScreenManager.IsCurrentScreen<Sh.UnityUI.Screens.BattleEndScreen>() && UnityEngine.Time.realtimeSinceStartup < deadline)
            {
                eachFrame?.Invoke();
                UnityEngine.PlayerLoop.RunFrames(1);
            }
            UnityEngine.Application.logMessageReceived -= onLog;
            return errorShown;
        }

        /// <summary>
        /// Points the game at the url and runs frames until its start is complete: the first start
        /// creates the main scene as the host does, later ones reload.
        /// </summary>
        private static bool StartGame(string serverUrl, string resources)
        {
            bool initComplete = false;
            GameSettings.GameUrls.ChangeNode(new List<string> { serverUrl });
            if (Main.Instance == null)
            {
                UnityEngine.Resources.root = resources;
                global::Start.Program.CreateMainScene();
                Main.Instance.SceneController.OnGameInitComplete += () => initComplete = true;
            }
            else
            {
                Main.Instance.SceneController.OnGameInitComplete += () => initComplete = true;
                Main.Instance.SceneController.Reload(ReloadReason.Debug);
            }

            float deadline = UnityEngine.Time.realtimeSinceStartup + 30f;
            UnityEngine.PlayerLoop.Run(() => initComplete || UnityEngine.Time.realtimeSinceStartup > deadline);
            return initComplete;
        }

        private static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string Describe(BattleEvent e)
        {
            return e.Type + "@" + e.Time.ToString("F2") + (e is BattleEventAbilityResult r ? ":" + r.UnitId + ">" + r.TargetId : "");
        }

        // ---- the rules the battle rests on ----

        [Fact]
        public void Targeting_TakesTheNearestEnemy_OrTheOneTheSettingsRank()
        {
            var nearFar = new[] { Unit(1, Side.ATTACKER, 6, 0, 100, 1), Unit(2, Side.DEFENDER, 12, 4, 100, 0), Unit(3, Side.DEFENDER, 12, 0, 100, 0) };
            var firstHit = Run(State(BattleType.PVP_BATTLE_TYPE, 1, nearFar)).OfType<BattleEventAbilityResult>().First(r => r.UnitId == 1);
            Assert.Equal(3, firstHit.TargetId);

            var weakest = new[]
            {
                Unit(1, Side.ATTACKER, 6, 0, 100, 1, 0, Use(19, Damage(Pick, 1))),
                Unit(2, Side.DEFENDER, 12, -1, 100, 0), Unit(3, Side.DEFENDER, 12, 1, 30, 0),
            };
            var picked = Run(State(BattleType.PVP_BATTLE_TYPE, 1, weakest)).OfType<BattleEventAbilityUse>().First(u => u.UnitId == 1 && u.AbilityId == 19);
            Assert.Equal(3, picked.Target.TargetObject.Id);
        }

        [Fact]
        public void DamageBuffsAndHeals_ChangeHealthAsSet()
        {
            var buffEntry = new AbilityEntry(Rage, null, null);
            buffEntry.SetExtension(BuffAbilityEntry.Ext, new BuffAbilityEntry(null, 1f, null, null, null, null, null, null, null));
            var healEntry = new AbilityEntry(Mend, null, null);
            healEntry.SetExtension(ChangeHealthAbilityEntry.Ext, new ChangeHealthAbilityEntry(null, new ValueModifier(7, null, null, null, null), null, null));
            var events = Run(State(BattleType.PVP_BATTLE_TYPE, 3, new[]
            {
                Unit(1, Side.ATTACKER, 6, 0, 200, 10, 0, Use(18, buffEntry)),
                Unit(2, Side.DEFENDER, 12, 0, 200, 10, 0, Use(28, healEntry)),
            }));

            var hits = events.OfType<BattleEventAbilityResult>().Where(r => r.Result == AbilityResultAction.Types.Result.HIT).ToList();
            var buffed = events.OfType<BattleEventAbilityBuff>().First(b => b.UnitId == 1).Time;
            var attackerHits = hits.Where(h => h.UnitId == 1).ToList();
            // The buff doubles the attacker's damage from when it lands (the killing blow takes only
            // the health left); the defender's damage stays as set.
            Assert.Equal(10, attackerHits.First().Damage.Value);
            Assert.All(attackerHits.Where(h => h.Time > buffed).Reverse().Skip(1), h => Assert.Equal(20, h.Damage.Value));
            Assert.All(hits.Where(h => h.UnitId == 2), h => Assert.Equal(10, h.Damage.Value));
            // The wounded defender heals itself by the entry's 7.
            Assert.Contains(events, e => e is BattleEventAbilityResult r && r.Result == AbilityResultAction.Types.Result.HEAL && r.UnitId == 2 && r.Heal == 7);

            // A health debuff of 50 leaves the unit (29 after the first hit on it) at 1; its end gives back
            // the 28 it took, not 50.
            var drainEntry = new AbilityEntry(Rage, null, null);
            drainEntry.SetExtension(BuffAbilityEntry.Ext, new BuffAbilityEntry(new[] { new StatValueModifier(UnitStat.HEALTH, new ValueModifier(-50, null, null, null, null)) },
                null, null, null, null, null, null, null, null));
            var drained = Run(State(BattleType.PVP_BATTLE_TYPE, 3, new[] { Unit(1, Side.ATTACKER, 6, 0, 30, 10, 0, Use(18, drainEntry)), Unit(2, Side.DEFENDER, 12, 0, 100, 0) }));
            Assert.Equal(new[] { -28.0, 28.0 }, drained.OfType<BattleEventAbilityBuff>().Where(b => b.TargetId == 1).Select(b => b.Modifiers[UnitStat.HEALTH]));
        }

        [Fact]
        public void DefaultItem_KeepsTheStatItsTemplateSets()
        {
            var health = OfflineDataGenerator.CreateDefaultEquipmentEntry(ArmourId, WeaponTierId).ParametersList[0].GetExtension(StatParameterEntry.Ext);
            Assert.Equal(25, health.StatsModifier.StatModifier.Absolute);
        }

        [Fact]
        public void AreaProjectile_HitsTheTargetAndTheUnitsAroundIt()
        {
            var events = Run(State(BattleType.PVP_BATTLE_TYPE, 3, new[]
            {
                Unit(1, Side.ATTACKER, 6, 0, 300, 1, 0, Use(19, Damage(Splash, 9))),
                Unit(2, Side.DEFENDER, 12, 0, 100, 1), Unit(3, Side.DEFENDER, 12, 1, 100, 1),
            }));

            var splashes = events.OfType<BattleEventAbilityResult>().Where(r => r.UnitId == 1 && r.Damage != null && r.Damage.Value == 9).ToList();
            Assert.Contains(splashes, r => r.TargetId == 2);
            Assert.Contains(splashes, r => r.TargetId == 3);
        }

        [Fact]
        public void Teleport_And_Summon_PlaceUnitsOnTheField()
        {
            var summonEntry = new AbilityEntry(Call, null, null);
            summonEntry.SetExtension(SummonAbilityEntry.Ext, new SummonAbilityEntry(new[] { new SummonInfo(MobId, 1, 2, null, null, null) }));
            var summoned = Unit(77, Side.ATTACKER, 0, 0, 10, 3);
            var teleportEntry = new AbilityEntry(Blink, null, null);
            teleportEntry.SetExtension(TeleportAbilityEntry.Ext, new TeleportAbilityEntry(null));
            var events = Run(State(BattleType.PVP_BATTLE_TYPE, 5, new[]
            {
                Unit(1, Side.ATTACKER, 6, 0, 300, 5, 0, Use(18, summonEntry), Use(19, teleportEntry)),
                Unit(2, Side.DEFENDER, 12, 0, 100, 1), Unit(3, Side.DEFENDER, 16, 4, 100, 1),
            }, null, new[] { new BattleInitialState.Types.Summon(1, 18, summoned) }));

            var summons = events.OfType<BattleEventUnitCreate>().Where(c => c.CasterId == 1).ToList();
            Assert.Equal(2, summons.Count);
            Assert.All(summons, s => Assert.True(s.UnitId > 1000));
            Assert.Contains(events, e => e is BattleEventMoveBegin m && m.UnitId == 1 && m.Teleport);
            Assert.Contains(events, e => e is BattleEventMoveDone m && m.UnitId == 1 && m.Teleport);
        }

        [Fact]
        public void WavesAndTroops_SpawnTheNextWave_AndEndAsTheModeSays()
        {
            var waves = Run(State(BattleType.PVE_WITH_WAVES_BATTLE_TYPE, 2, new[]
            {
                Unit(1, Side.ATTACKER, 6, 0, 200, 20), Unit(2, Side.DEFENDER, 12, 0, 20, 1), Unit(3, Side.DEFENDER, 12, 0, 20, 1, 1),
            }));
            Assert.Single(waves.OfType<BattleEventChangeZone>());
            Assert.Equal(3, waves.OfType<BattleEventUnitCreate>().Count());
            Assert.Equal(BattleResultType.WIN, Result(waves));

            // Troops: the defender's one troop beats both attacker troops, so the zone moves back.
            var troops = Run(State(BattleType.CLAN_BATTLE_TYPE, 2, new[]
            {
                Unit(1, Side.ATTACKER, 6, 0, 20, 1), Unit(2, Side.ATTACKER, 6, 0, 20, 1, 1), Unit(3, Side.DEFENDER, 12, 0, 400, 20),
            }));
            Assert.Contains(troops, e => e is BattleEventChangeZone z && z.Side == Side.DEFENDER);
            Assert.Equal(BattleResultType.DEFEAT, Result(troops));
        }

        [Fact]
        public void DeadUnits_AreTeleportedWithTheirSide_OrRemoved_WhenTheModifierSaysSo()
        {
            IEnumerable<BattleObject> Sides() => new[]
            {
                Unit(1, Side.ATTACKER, 6, 2, 300, 20), Unit(2, Side.ATTACKER, 8, 0, 1, 0),
                Unit(3, Side.DEFENDER, 12, 0, 60, 5), Unit(4, Side.DEFENDER, 12, 0, 20, 1, 1),
            };

            var teleported = Run(State(BattleType.PVE_WITH_WAVES_BATTLE_TYPE, 4, Sides()));
            Assert.Contains(teleported, e => e is BattleEventMoveDone m && m.UnitId == 2 && m.Teleport);

            var disable = new BattleModifier(ModifierType.DISABLE_CORPSE_TELEPORTATION, null);
            var removed = Run(State(BattleType.PVE_WITH_WAVES_BATTLE_TYPE, 4, Sides(), new[] { disable }));
            Assert.DoesNotContain(removed, e => e is BattleEventMoveDone m && m.UnitId == 2 && m.Teleport);
            Assert.Contains(removed, e => e is BattleEventUnitDestroy d && d.UnitId == 2);
        }

        [Fact]
        public void ConsecutiveWins_DebuffTheStreakingSide()
        {
            var debuff = new BattleModifier(ModifierType.CONSECUTIVE_WINS_DEBUFF, null);
            debuff.SetExtension(ConsecutiveWinsDebuffModifier.Ext, new ConsecutiveWinsDebuffModifier(new[] { 0.1f, 0.3f }));
            var events = Run(State(BattleType.PVE_WITH_WAVES_BATTLE_TYPE, 6, new[]
            {
                Unit(1, Side.ATTACKER, 6, 0, 500, 20), Unit(2, Side.DEFENDER, 12, 0, 20, 1),
                Unit(3, Side.DEFENDER, 12, 0, 20, 1, 1), Unit(4, Side.DEFENDER, 12, 0, 20, 1, 2),
            }, new[] { debuff }));

            var steps = events.OfType<BattleEventSetGlobalDebuff>().ToList();
            Assert.Equal(new[] { Side.ATTACKER, Side.ATTACKER }, steps.Select(s => s.DebuffedSide));
            Assert.Equal(1.1, steps[0].Multiplier, 3);
            Assert.Equal(1.3, steps[1].Multiplier, 3);
            // Damage each side takes is scaled by its multiplier: after the attacker's first and
            // second straight wins the defenders take 1 - 0.1 and 1 - 0.3 of it.
            var hits = events.OfType<BattleEventAbilityResult>().Where(r => r.UnitId == 1 && r.Result == AbilityResultAction.Types.Result.HIT).ToList();
            Assert.Equal(20, hits.First(h => h.TargetId == 2).Damage.Value);
            Assert.Equal(18, hits.First(h => h.TargetId == 3).Damage.Value);
            Assert.Equal(14, hits.First(h => h.TargetId == 4).Damage.Value);
        }
    }
}
