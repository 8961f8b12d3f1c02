using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Sh.Defence;
using Sh.LocationState;
using Sh.Obstacles;
using Sh.Rooms;
using Sh.Rooms.SpellFactory;
using Sh.Units;
using Sh.ServerInteraction;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.Screens;
using Sh.UnityUI.Defence;
using Sh.UnityUI.Dialogs.SpellFactories;
using UnityEngine;
using Xunit;
using RoomType = Sh.Settings.Room.Types.Type;

namespace Sh.Tests
{
    /// <summary>
    /// The player's location: rooms from the server's location placed in the castle, selected by
    /// a tap, upgraded, sped up and cancelled through the game's own managers, each room's dialogs
    /// opened, the server's stone cleared, units trained, healed and bred, spells made; and the
    /// timed process rule those builds rest on.
    /// </summary>
    [Collection("PlayerLoop")]
    public class LocationTests
    {
        private static global::Server.GameServer _server;

        // ---- jobs, from the program's start ----

        [Fact]
        public void LocationPlacesServerRoomsAndATapSelectsOne()
        {
            Assert.True(StartGame());
            RoomsManager rooms = Game.Instance.Location.Rooms;

            Assert.NotNull(rooms.GetThroneRoom());
            // The barracks holds the castle's squad, each with its stats and the default weapon.
            List<Unit> squad = rooms.GetRoomByType(RoomType.BARRACKS).GetWorkers().ToList();
            Assert.NotEmpty(squad);
            Assert.All(squad, unit => Assert.True(unit.GetStats().GetBase(Sh.Settings.UnitStat.FIGHTER).RoundedInt() > 0
                    && unit.GetEquipmentContainer().GetCurrentWeapon() != null));
            foreach (RoomBase room in rooms)
            {
                // Every room stands in the graph where the server put it.
                Assert.Same(room, rooms.GetInPosition(room.GetCenter()));
            }

            RoomBase throne = rooms.GetThroneRoom();
            Vector3 screen = Game.Instance.MainCamera.WorldToScreenPoint(throne.GetCenter());
            Game.Instance.Location.GetState().OnLocationClick(new Vector2(screen.x, screen.y));

            var selected = Assert.IsType<MainStateSelectedRoom>(Game.Instance.Location.GetState());
            Assert.Same(throne, selected.GetSelectedRoom());

            // The room buttons as the main screen's prefab holds them. Tapping room after room shows
            // only the selected room's buttons, and each tap on one opens one dialog.
            MainScreen mainScreen = Game.Instance.GetMainScreen();
            var buttons = (List<MainScreen.ContextButton>) typeof(MainScreen).GetField("contextButtons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mainScreen);
            var roomButtons = new Dictionary<RoomType, ButtonType> { { RoomType.SPELL_UPGRADE_FACTORY, ButtonType.SpellUpgradeFactory },
                    { RoomType.SPELL_FACTORY, ButtonType.SpellFactoryResurrected }, { RoomType.CLAN_HALL, ButtonType.Clan } };
            List<ButtonType> watched = roomButtons.Values.Concat(new[] { ButtonType.Info, ButtonType.RoomLevelUp }).ToList();
            foreach (ButtonType type in watched.Where(type => buttons.All(button => button.type != type)))
                buttons.Add(new MainScreen.ContextButton { type = type, button = new GameObject(type.ToString()).AddComponent<UnityEngine.UI.Button>() });
            Func<List<ButtonType>> shown = () => buttons.Where(button => watched.Contains(button.type) && button.button.gameObject.activeSelf).Select(button => button.type).ToList();
            foreach (KeyValuePair<RoomType, ButtonType> roomButton in roomButtons)
            {
                RoomBase room = rooms.First(item => item.Room.Type == roomButton.Key);
                screen = Game.Instance.MainCamera.WorldToScreenPoint(room.GetCenter());
                Game.Instance.Location.GetState().OnLocationClick(new Vector2(screen.x, screen.y));
                List<ButtonType> expected = new List<ButtonType> { ButtonType.Info, roomButton.Value };
                if (room.CanGrade())
                    expected.Add(ButtonType.RoomLevelUp);
                Assert.Equal(expected.OrderBy(type => type), shown().OrderBy(type => type));
                foreach (ButtonType type in expected)
                {
                    int dialogs = 0;
                    Action<BaseDialog> count = dialog => dialogs++;
                    Main.Instance.GuiManager.OnShowDialog += count;
                    mainScreen.GetContextButton(type).Value.button.onClick.Invoke();
                    Main.Instance.GuiManager.OnShowDialog -= count;
                    Assert.Equal(1, dialogs);
                    Main.Instance.GuiManager.CloseActiveDialogs();
                }
            }
            // A tap on the empty sky drops the selection and its buttons.
            screen = Game.Instance.MainCamera.WorldToScreenPoint(throne.GetCenter() + new Vector3(0, 100, 0));
            Game.Instance.Location.GetState().OnLocationClick(new Vector2(screen.x, screen.y));
            Assert.IsType<MainStateDefault>(Game.Instance.Location.GetState());
            Assert.Empty(shown());
        }

        [Fact]
        public void UpgradeRunsAsConstructionAndSpeedingItUpRaisesTheGrade()
        {
            Assert.True(StartGame());
            RoomBase room = Game.Instance.Location.Rooms.FirstOrDefault(item => item.CanGrade());
            Assert.NotNull(room);
            int grade = room.Room.Grade;

            Assert.True(new RoomGradeHelper(room).TryGrade());
            Assert.True(room.IsUnderConstruction());
            Assert.Equal(RoomEntry.Types.BuildType.UPGRADE, room.GetBuildState().GetBuildType());

            new RoomGradeHelper(room).ForceBuild(false);
            PlayerLoop.RunFrames(2);

            Assert.False(room.IsUnderConstruction());
            Assert.Equal(grade + 1, room.Room.Grade);
        }

        [Fact]
        public void ABoughtLivingRoomIsPlacedWhereTheTapPicksAndItsCancelledConstructionGivesHalfThePriceBack()
        {
            Assert.True(StartGame());
            var good = (RoomGoodEntity) DataHelper.Shop.GetShopGoodWithRoomType(RoomType.LIVING_ROOM);
            RoomsManager rooms = Game.Instance.Location.Rooms;
            int count = rooms.Count();
            int gold = Game.Instance.Location.OurResources.Current[Sh.Settings.ResourceType.GOLD];
            Assert.True(RoomPurchaseStrategy.Instance.TryPerformPurchase(good, null));
            Assert.Equal("MainStatePurchaseRoom", Game.Instance.Location.GetState().GetType().Name);

            // The player taps the middle of the first free place offered.
            Vector3 place = rooms.GetPositionsForNewRoom(good.GetRoom())[0];
            Vector3 screen = Game.Instance.MainCamera.WorldToScreenPoint(place + new Vector3(good.GetRoom().CellSize, 2, 0));
            Game.Instance.Location.GetState().OnLocationClick(new Vector2(screen.x, screen.y));

            Assert.Equal(count + 1, rooms.Count());
            RoomBase built = rooms.GetInPosition(place + new Vector3(good.GetRoom().CellSize, 2, 0));
            Assert.Equal(RoomType.LIVING_ROOM, built.Room.Type);
            Assert.True(built.IsUnderConstruction());
            // The good's price, which the purchase check asked for, is paid (the server takes it too).
            Assert.Equal(gold - good.GetPrice()[Sh.Settings.ResourceType.GOLD], Game.Instance.Location.OurResources.Current[Sh.Settings.ResourceType.GOLD]);

            // The cancel dialog takes the room away and gives half the good's price back.
            CancelInItsDialog(built);
            Assert.Equal(count, rooms.Count());
            int price = good.GetPrice()[Sh.Settings.ResourceType.GOLD];
            Assert.Equal(gold - price + price / 2, Game.Instance.Location.OurResources.Current[Sh.Settings.ResourceType.GOLD]);
        }

        [Fact]
        public void CancellingAnUpgradeKeepsTheGradeAndRefundsHalfThePrice()
        {
            Assert.True(StartGame());
            RoomBase room = Game.Instance.Location.Rooms.FirstOrDefault(item => item.CanGrade() && item.Room.Type != RoomType.THRONE
                    && !item.GetWorkers().Any());
            Assert.NotNull(room);
            int grade = room.Room.Grade;
            Sh.Settings.Resources price = room.Room.UpgradePrice;
            var before = price.ValuesList.ToDictionary(value => value.Type, value => Game.Instance.Location.OurResources.Current[value.Type]);

            Assert.True(new RoomGradeHelper(room).TryGrade());
            CancelInItsDialog(room);

            Assert.False(room.IsUnderConstruction());
            Assert.Equal(grade, room.Room.Grade);
            foreach (var value in price.ValuesList)
            {
                Assert.Equal(before[value.Type] - value.Value + value.Value / 2, Game.Instance.Location.OurResources.Current[value.Type]);
            }
        }

        [Fact]
        public void TheCancelDialogRefusesWhileWorkersStayInTheRoom()
        {
            Assert.True(StartGame());
            RoomBase room = Game.Instance.Location.Rooms.First(item => item.CanGrade() && item.Room.Type != RoomType.THRONE && item.GetWorkers().Any());
            Assert.True(new RoomGradeHelper(room).TryGrade());

            new RoomGradeHelper(room).TryCancelGrade();
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Scripts.UnityUI.Dialogs.CancelRoomConstructionDialog>(dialog => dialog.OnOkClick()));
            // A message asks to move the workers out: the dialog stays and the upgrade goes on.
            Assert.True(Main.Instance.GuiManager.HasDialog<Scripts.UnityUI.Dialogs.CancelRoomConstructionDialog>());
            Assert.True(room.IsUnderConstruction());
            Main.Instance.GuiManager.CloseActiveDialogs();
            Game.Instance.Location.Rooms.CancelGrade(room, room.Room.UpgradePrice);
        }

        [Fact]
        public void EveryRoomsInfoAndUpgradeDialogsOpenAndTheSpellFactoryItsOwn()
        {
            Assert.True(StartGame());
            foreach (RoomBase room in Game.Instance.Location.Rooms.Where(room => room.Room.Type != RoomType.ELEVATOR).ToList())
            {
                GuiFactory.ShowRoomInfoDialog(room);
                Assert.True(Main.Instance.GuiManager.HasActiveDialogs());
                Main.Instance.GuiManager.CloseActiveDialogs();
                // The level-up button, and so the upgrade dialog, is there while a next grade is.
                if (!room.CanGrade())
                    continue;
                GuiFactory.ShowRoomUpgradeDialog(room);
                Assert.True(Main.Instance.GuiManager.HasActiveDialogs());
                Main.Instance.GuiManager.CloseActiveDialogs();
            }

            SpellFactoryRoom factory = Game.Instance.Location.Rooms.Select(room => room.GetSpellFactory()).First(item => item != null);
            Main.Instance.GuiManager.ShowDialog<SpellFactoryDialog>().Init(factory);
            Assert.True(Main.Instance.GuiManager.HasDialog<SpellFactoryDialog>());
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        [Fact]
        public void TheSpellFactoryMakesASpellForItsPriceDiamondsFinishItAndABattleSlotTakesIt()
        {
            Assert.True(StartGame());
            SpellFactoryRoom factory = Game.Instance.Location.Rooms.Select(room => room.GetSpellFactory()).First(item => item != null);
            Main.Instance.GuiManager.ShowDialog<SpellFactoryDialog>().Init(factory);
            Sh.Settings.Spell spell = DataHelper.Spells.GetSpellsForProductionFactory(factory).First();
            LocationResourcesCollection resources = Game.Instance.Location.OurResources;
            int gold = resources.Current[Sh.Settings.ResourceType.GOLD];

            // The build tooltip's button, then the queued spell's force button, then its use in a slot.
            factory.StartProduction(spell.Id);
            Assert.Equal(gold - spell.GetGrade(1).BuyPrice.ValuesList[0].Value, resources.Current[Sh.Settings.ResourceType.GOLD]);
            Assert.Equal(spell.Id, Assert.Single(factory.GetQueue()));
            int diamonds = resources.Current[Sh.Settings.ResourceType.DIAMOND];
            int price = factory.GetDiamondsToForceProduction(0);
            factory.ForceProduction(0);
            Assert.Empty(factory.GetQueue());
            Assert.Equal(diamonds - price, resources.Current[Sh.Settings.ResourceType.DIAMOND]);
            int slot = factory.GetFirstEmptySlotIndex();
            factory.PlaceSpellToSlot(spell.Id, slot);
            Assert.Equal(spell.Id, factory.GetSlotContent(slot).SpellId);
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        [Fact]
        public void TheSpellUpgradeRoomRaisesTheSpellsGradeForItsPriceAndDiamondsFinishIt()
        {
            Assert.True(StartGame());
            SpellUpgradeFactoryRoom room = Game.Instance.Location.Rooms.Select(item => item.GetComponent<SpellUpgradeFactoryRoom>()).First(item => item != null);
            int id = room.Base.Id;
            Sh.Settings.Spell spell = DataHelper.Spells.GetSpell(global::Server.GameServer.FireballSpellId);
            int grade = room.GetSpellGrade(spell);
            LocationResourcesCollection resources = Game.Instance.Location.OurResources;
            int gold = resources.Current[Sh.Settings.ResourceType.GOLD];
            SpellUpgradeFactoryDialog dialog = Main.Instance.GuiManager.ShowDialog<SpellUpgradeFactoryDialog>();
            dialog.Init(room);

            // The player taps the spell (the running upgrade's slot, hidden, has no action) and its
            // tooltip's upgrade button (START_SPELL_UPGRADE).
            dialog.GetComponentsInChildren<SpellUpgradeFactoryUISlot>().ToList().ForEach(slot => slot.OnClick());
            Assert.Single(UnityEngine.Object.FindObjectsOfType<SpellFactoryInfoTooltip>());
            SpellFactoryInfoTooltip tooltip = UnityEngine.Object.FindObjectOfType<SpellFactoryInfoTooltip>();
            // It describes the spell's ability, its damage now and at the next grade filled in.
            Assert.Contains(tooltip.GetComponentsInChildren<UnityEngine.UI.Text>(true), text => text.name == "_description" && text.text == "Hurls a fireball that deals <color=#ffd200><color=#ffd200>20</color></color> > <color=#ffd200><color=#ffd200>30</color></color> damage.");
            tooltip.OnBuildClick();
            Assert.True(room.IsUpgradingNow());
            // One upgrade at a time: a second press takes nothing more.
            tooltip.OnBuildClick();
            Assert.Equal(gold - spell.GetGrade(grade + 1).UpgradePrice.ValuesList[0].Value, resources.Current[Sh.Settings.ResourceType.GOLD]);
            int diamonds = resources.Current[Sh.Settings.ResourceType.DIAMOND];
            int price = room.GetDiamondsToForce();
            dialog.OnForceUpgradeClick();
            Assert.Equal(grade + 1, room.GetSpellGrade(spell));
            Assert.Equal(diamonds - price, resources.Current[Sh.Settings.ResourceType.DIAMOND]);
            // At its last grade a tap on the spell only says so: no upgrade tooltip opens.
            Main.Instance.GuiManager.CloseActiveDialogs();
            dialog = Main.Instance.GuiManager.ShowDialog<SpellUpgradeFactoryDialog>();
            dialog.Init(room);
            dialog.GetComponentsInChildren<SpellUpgradeFactoryUISlot>().ToList().ForEach(slot => slot.OnClick());
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<SpellFactoryInfoTooltip>());
            Main.Instance.GuiManager.CloseActiveDialogs();

            // The server kept the grade (FORCE_SPELL_UPGRADE): it comes back with the location.
            Assert.True(Reload());
            Assert.Equal(grade + 1, Game.Instance.Location.Rooms.GetRoomById(id).GetComponent<SpellUpgradeFactoryRoom>().GetSpellGrade(spell));
        }

        [Fact]
        public void ClearingTheStoneCostsItsPriceAndFinishingItForDiamondsGivesItsReward()
        {
            Assert.True(StartGame());
            GameObject stone = Game.Instance.Location.Obstacles.GetById(1);
            Assert.NotNull(stone);
            Sh.Settings.Resources.Types.ResourceValue price = stone.GetComponent<ObstacleBase>().Obstacle.RemovePrice.ValuesList[0];
            LocationResourcesCollection resources = Game.Instance.Location.OurResources;
            int before = resources.Current[price.Type];
            int diamonds = resources.Current[Sh.Settings.ResourceType.DIAMOND];

            new ObstacleWorkHelper(stone).RemoveObstacle();
            Assert.NotNull(stone.GetComponent<RemoveStateHolder>());
            Assert.Equal(before - price.Value, resources.Current[price.Type]);
            // The server's answer brings the reward the removal gives when it ends.
            Assert.True(ServerAnswered());

            new ObstacleWorkHelper(stone).ForceRemove();
            PlayerLoop.RunFrames(2);

            Assert.Null(Game.Instance.Location.Obstacles.GetById(1));
            Assert.True(resources.Current[Sh.Settings.ResourceType.DIAMOND] < diamonds);
            Assert.True(resources.Current[price.Type] > before - price.Value);
        }

        [Fact]
        public void TheServersWorkerWorksInItsRoomAndOneSentToTrainingWalksThere()
        {
            Assert.True(StartGame());
            Unit unit = Game.Instance.Location.Units.First(item => item.Sex == Sh.Settings.Sex.MALE);
            Assert.Equal(RoomType.STORAGE, unit.GetWorker().GetCurrentWorkingRoomBase().Room.Type);
            RoomBase training = Game.Instance.Location.Rooms.First(room => room.Room.Type == RoomType.TRAINING);

            unit.GetWorker().AssignNewWork(training.GetWorkers());
            Vector3 start = unit.transform.position;
            float deadline = Time.realtimeSinceStartup + 20f;
            PlayerLoop.Run(() => unit.transform.position != start || Time.realtimeSinceStartup > deadline);

            Assert.Same(training, unit.GetWorker().GetCurrentWorkingRoomBase());
            Assert.NotEqual(start, unit.transform.position);
        }

        [Fact]
        public void TheLivingRoomsCoupleHasAChildFromTheServerAndItGrowsUp()
        {
            Assert.True(StartGame());
            UnitsManager units = Game.Instance.Location.Units;
            int lastId = units.Max(unit => unit.Id);
            LivingRoomStateHolder living = Game.Instance.Location.Rooms
                    .First(room => room.Room.Type == RoomType.LIVING_ROOM && room.GetWorkers().Any()).GetLivingRoom();
            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => living.GetBreedersPairs().Count > 0 || Time.realtimeSinceStartup > deadline);
            BreedersPair pair = Assert.Single(living.GetBreedersPairs());

            // The couple stands, talks and breeds; the pregnancy goes to the server, which answers
            // with the mother's pregnancy (she wears the default dress) and the child.
            GameTime.UpdateServerTime(GameTime.ServerTime + pair.GetLeftTime());
            PlayerLoop.Run(() => units.Any(unit => unit.Id > lastId) || Time.realtimeSinceStartup > deadline);
            Unit child = units.Single(unit => unit.Id > lastId);
            ChildhoodComponent childhood = child.GetChildhood();
            Assert.NotNull(childhood);
            // The mother rests for her throne's cooldown: no new pair while it lasts.
            Assert.False(pair.Female.IsBreedingAvailable());

            // Its childhood over, a tap on its bubble makes it grown, told to the server.
            GameTime.UpdateServerTime(GameTime.ServerTime + childhood.GetTotalDuration() + 1);
            PlayerLoop.RunFrames(2);
            Assert.True(childhood.HasClickActivity());
            childhood.RealizeClickActivity();
            PlayerLoop.RunFrames(2);
            Assert.Null(child.GetChildhood());
            Assert.Empty(living.GetBreedersPairs());
            // Grown up, it goes to work (a jobless unit roams the castle, in later tests' battles too).
            child.GetWorker().AssignNewWork(Game.Instance.Location.Rooms.First(room => room.Room.Type == RoomType.SPELL_UPGRADE_FACTORY).GetWorkers());
            GameTime.UpdateServerTime(GameTime.Utc);
        }

        [Fact]
        public void AUnitSentToTrainingTrainsOnTheServersCyclesFinishedByDiamondsOrCollectedWhenDone()
        {
            Assert.True(StartGame());
            Unit unit = Game.Instance.Location.Units.First(item => item.GetWorker().CurrentWorkingRoomTypeIs(RoomType.HOSPITAL)
                    && !item.GetStats().Helper().IsDamaged());
            int id = unit.Id;
            int fighter = unit.GetStats().GetBase(Sh.Settings.UnitStat.FIGHTER).RoundedInt();
            RoomBase training = Game.Instance.Location.Rooms.First(room => room.Room.Type == RoomType.TRAINING);
            LocationResourcesCollection resources = Game.Instance.Location.OurResources;

            // The move goes to the server, which times the cycle (UPDATE_TRAIN); its timer shows over
            // the unit once it stands in the room.
            unit.GetWorker().AssignNewWork(training.GetWorkers());
            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => unit.GetTrainTimer() != null || Time.realtimeSinceStartup > deadline);
            Assert.NotNull(unit.GetTrainTimer());
            Assert.True(unit.TrainInfo.CanForceTrain);
            Assert.InRange(unit.GetTrainTimer().SecondsLeft, unit.TrainInfo.GetLeftTime() - 1, unit.TrainInfo.GetLeftTime() + 1);

            // Diamonds finish the cycle: the stat rises, the next cycle starts.
            int diamonds = resources.Current[Sh.Settings.ResourceType.DIAMOND];
            int price = unit.TrainInfo.GetForcePrice();
            unit.TrainInfo.DoForceTrain();
            Assert.Equal(diamonds - price, resources.Current[Sh.Settings.ResourceType.DIAMOND]);
            Assert.Equal(fighter + 1, unit.GetStats().GetBase(Sh.Settings.UnitStat.FIGHTER).RoundedInt());
            Assert.True(unit.TrainInfo.CanForceTrain);

            // The next cycle runs out: a tap on its icon collects it. (The server's answers set the
            // clock that the test then moves on.)
            Assert.True(ServerAnswered());
            GameTime.UpdateServerTime(GameTime.ServerTime + unit.TrainInfo.GetLeftTime());
            PlayerLoop.RunFrames(2);
            var complete = unit.GetComponent<global::Units.TrainingCompleteComponent>();
            Assert.True(complete.HasClickActivity());
            complete.RealizeClickActivity();
            Assert.Equal(fighter + 2, unit.GetStats().GetBase(Sh.Settings.UnitStat.FIGHTER).RoundedInt());
            GameTime.UpdateServerTime(GameTime.Utc);

            // The server kept the stat and the cycle: they come back with the location.
            Assert.True(Reload());
            Unit loaded = Game.Instance.Location.Units.GetUnitById(id);
            Assert.Equal(fighter + 2, loaded.GetStats().GetBase(Sh.Settings.UnitStat.FIGHTER).RoundedInt());
            Assert.True(loaded.TrainInfo.CanForceTrain);
        }

        [Fact]
        public void AWoundedUnitSentToTheHospitalHealsThereAtItsRate()
        {
            Assert.True(StartGame());
            Unit unit = Game.Instance.Location.Units.First(item => item.GetStats().Helper().IsDamaged());
            RoomBase hospital = Game.Instance.Location.Rooms.First(room => room.Room.Type == RoomType.HOSPITAL);

            unit.GetWorker().AssignNewWork(hospital.GetWorkers());
            // The server's answer sets the clock that the test then moves on.
            Assert.True(ServerAnswered());
            int health = unit.GetStats().GetCurrent(Sh.Settings.UnitStat.HEALTH).RoundedInt();
            GameTime.UpdateServerTime(GameTime.ServerTime + hospital.Room.HealSettings.Interval);
            PlayerLoop.RunFrames(2);

            Assert.Equal(health + hospital.Room.HealSettings.Value, unit.GetStats().GetCurrent(Sh.Settings.UnitStat.HEALTH).RoundedInt());
            GameTime.UpdateServerTime(GameTime.Utc);
        }

        [Fact]
        public void TheArsenalDialogUpgradesItsDefenceForItsPriceAndDiamondsFinishIt()
        {
            Assert.True(StartGame());
            ArsenalRoom arsenal = Game.Instance.Location.Rooms.First(room => room.Room.Type == RoomType.ARSENAL).GetComponent<ArsenalRoom>();
            ArsenalDialog dialog = Main.Instance.GuiManager.ShowDialog<ArsenalDialog>();
            dialog.Init(arsenal);
            IDefenceTypeRecord tower = arsenal.GetDefenceTypes().Single();
            // Opening the arsenal puts the unlocked type's default subtype around the castle.
            Assert.NotNull(tower.GetSelectedSubtype());
            int grade = tower.Grade;
            ResourcesCollection price = tower.GetUpgradePrice();
            LocationResourcesCollection resources = Game.Instance.Location.OurResources;
            int gold = resources.Current[Sh.Settings.ResourceType.GOLD];

            dialog.OnStartUpgradeClick();
            Assert.True(tower.UpgradeState.IsUpgrading());
            Assert.Equal(gold - price[Sh.Settings.ResourceType.GOLD], resources.Current[Sh.Settings.ResourceType.GOLD]);
            dialog.OnForceUpgradeClick();
            Assert.False(tower.UpgradeState.IsUpgrading());
            Assert.Equal(grade + 1, tower.Grade);
            Main.Instance.GuiManager.CloseActiveDialogs();
            gold = resources.Current[Sh.Settings.ResourceType.GOLD];
            int diamonds = resources.Current[Sh.Settings.ResourceType.DIAMOND];
            int subtype = tower.GetSelectedSubtype().Id;

            // The server took the same prices and kept the grade and the subtype: they come back
            // in the arsenal's entry with the location.
            Assert.True(Reload());
            tower = Game.Instance.Location.Rooms.First(room => room.Room.Type == RoomType.ARSENAL).GetComponent<ArsenalRoom>().GetDefenceTypes().Single();
            Assert.Equal(grade + 1, tower.Grade);
            Assert.Equal(subtype, tower.GetSelectedSubtype().Id);
            Assert.Equal(gold, Game.Instance.Location.OurResources.Current[Sh.Settings.ResourceType.GOLD]);
            Assert.Equal(diamonds, Game.Instance.Location.OurResources.Current[Sh.Settings.ResourceType.DIAMOND]);
        }

        [Fact]
        public void TheEditorsDraftIsKeptOverItsClosingAndTheAppliedLayoutComesBackFromTheServer()
        {
            Assert.True(StartGame());
            LocationEditor editor = Game.Instance.Location.Editor;
            RoomBase factory = Game.Instance.Location.Rooms.First(room => room.Room.Type == RoomType.SPELL_FACTORY);
            int id = factory.Id;
            // The top room moves beside the hospital, reached through the staircase of its floor.
            Vector3 position = new Vector3(-3 * DataHelper.COORD_SCALE_X, 3 * DataHelper.COORD_SCALE_Y, 0);
            // No draft of an earlier run of the game: the editor opens on the server's layout.
            File.Delete(Path.Combine(Application.persistentDataPath, "editorState"));
            editor.Open();
            // The player drags the room's stand-in that the editor shows.
            RoomBase fake = Game.Instance.Location.Rooms.GetFakeRoomById(id);
            editor.ExtractRoom(fake, false);
            // Not applied while a room is left out of the castle.
            editor.TryToApply();
            Assert.False(LocationUtils.InLocationBounds(fake));
            editor.InsertRoom(fake, position, false, true);
            // Closed unapplied, the real room stays and the draft is saved; the editor reopens on it.
            editor.Close();
            Assert.Equal(5, LocationUtils.GetLogicalY(factory.transform.position.y));
            editor.Open();
            Vector3 draft = Game.Instance.Location.Rooms.GetFakeRoomById(id).transform.position;
            Assert.Equal(3, LocationUtils.GetLogicalY(draft.y));
            editor.TryToApply();
            editor.Close();
            PlayerLoop.RunFrames(2);

            Assert.True(Reload());
            Vector3 loaded = Game.Instance.Location.Rooms.First(room => room.Id == id).transform.position;
            Assert.Equal(-3, LocationUtils.GetLogicalX(loaded.x));
            Assert.Equal(3, LocationUtils.GetLogicalY(loaded.y));
        }

        [Fact]
        public void TheWorkersPanelBuysTheNextWorkerForItsDiamondsAndTheServerKeepsIt()
        {
            Assert.True(StartGame());
            int workers = Game.Instance.Location.WorkersCount;
            int diamonds = Game.Instance.Location.OurResources.Current[Sh.Settings.ResourceType.DIAMOND];
            int price = DataHelper.GetPriceForBuyWorker(workers);

            Main.Instance.ScreenManager.GetScreen<Sh.UnityUI.Screens.MainScreen>().GetComponentsInChildren<Sh.UnityUI.WorkersPanel>().Single().OnClick();
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.Dialogs.BuyWorkerDialog>(dialog => dialog.OnBuyButtonClicked()));
            Assert.Equal(workers + 1, Game.Instance.Location.WorkersCount);
            Main.Instance.GuiManager.CloseActiveDialogs();

            // BUY_WORKER took the diamonds on the server too: both come back with the location.
            Assert.True(Reload());
            Assert.Equal(workers + 1, Game.Instance.Location.WorkersCount);
            Assert.Equal(diamonds - price, Game.Instance.Location.OurResources.Current[Sh.Settings.ResourceType.DIAMOND]);
        }

        [Fact]
        public void TheServersRandomEventPutsABossInTheArsenalAndATapOnItSendsItsWorkerToFightIt()
        {
            Assert.True(StartGame());
            RoomBase arsenal = Game.Instance.Location.Rooms.First(room => room.Room.Type == RoomType.ARSENAL);
            // The event the server sent after the location: its boss stands in the room, its bubble over it.
            RoomEventController roomEvent = arsenal.GetComponent<RoomEventController>();
            Assert.NotNull(roomEvent);
            Assert.Equal(global::Server.GameServer.ArsenalBossEventId, roomEvent.GetRoomEvent().Id);
            var boss = arsenal.GetComponentsInChildren<EventSelectable>().Single().GetComponent<Sh.UnityUI.LocationObjectsElements.UnitPhrase>();
            Unit worker = Assert.Single(arsenal.GetWorkers());
            float deadline = Time.realtimeSinceStartup + 20f;
            PlayerLoop.Run(() => arsenal.GetWorkers().GetRandomWithinRoom() != null || Time.realtimeSinceStartup > deadline);

            // The tap goes to the server (RESOLVE_RANDOM_EVENT); the room's worker walks to the boss and fights it.
            boss.Bubble.Click();
            Assert.Equal(RoomEventController.EventState.Finishing, roomEvent.State);
            Assert.True(roomEvent.IsUnitFighting(worker));
            deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => arsenal.GetComponent<RoomEventController>() == null || Time.realtimeSinceStartup > deadline);
            Assert.Null(arsenal.GetComponent<RoomEventController>());
            Assert.Empty(arsenal.GetComponentsInChildren<EventSelectable>());

            // The server ended it: no event comes with the location any more.
            Assert.True(Reload());
            Assert.Null(Game.Instance.Location.Rooms.First(room => room.Room.Type == RoomType.ARSENAL).GetComponent<RoomEventController>());
        }

        // ---- the timed process under constructions, crafts and spell production ----

        private class Supplier : RoomPortionedProcess.IDataSupplier
        {
            public double Reduction;
            public int GetBaseTime() { return 100; }
            public double GetReductionCoefficient() { return Reduction; }
        }

        [Fact]
        public void ProcessBanksItsProgressBeforeTheSpeedChanges()
        {
            int now = GameTime.ServerTime;
            var supplier = new Supplier();
            RoomPortionedProcess process = RoomPortionedProcess.StartFromNow(supplier);
            Assert.Equal(100, process.GetRealFullTime());

            GameTime.UpdateServerTime(now + 40);
            Assert.Equal(60, process.GetRealLeftTime());

            // A worker joins: the 40% done is banked, the rest runs at half the time.
            process.RecalculateCompletedPortion();
            supplier.Reduction = 0.5;
            Assert.Equal(50, process.GetRealFullTime());
            Assert.Equal(30, process.GetRealLeftTime());
            Assert.Equal(60, process.GetBaseLeftTime());

            // What the server keeps gives the same progress back.
            RoomPortionedProcess loaded = RoomPortionedProcess.CreateFromServer(supplier, process.Save());
            Assert.Equal(30, loaded.GetRealLeftTime());

            GameTime.UpdateServerTime(now + 200);
            Assert.Equal(0, loaded.GetRealLeftTime());
            GameTime.UpdateServerTime(now);
        }

        // ---- start on the stand-ins ----

        private static bool StartGame()
        {
            // On this class's own server: a server of another class holds another player's state.
            if (Main.Instance != null && Game.Instance != null && Game.Instance.IsAliveWithLocation()
                && GameSettings.GameUrls.ServerUrl == StartServer())
                return true;

            bool initComplete = false;
            string url = StartServer();
            if (Main.Instance == null)
            {
                SharedData.Common.SaveString(GameUrls.LastServerUrlKey, url);
                global::Start.Program.CreateMainScene();
            }
            else
            {
                GameSettings.GameUrls.ChangeNode(new List<string> { url });
                Main.Instance.SceneController.Reload(ReloadReason.Debug);
            }
            Main.Instance.SceneController.OnGameInitComplete += () => initComplete = true;

            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => initComplete || Time.realtimeSinceStartup > deadline);
            return initComplete;
        }

        private static void CancelInItsDialog(RoomBase room)
        {
            new RoomGradeHelper(room).TryCancelGrade();
            Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Scripts.UnityUI.Dialogs.CancelRoomConstructionDialog>(dialog => dialog.OnOkClick()));
            PlayerLoop.RunFrames(2);
            Assert.False(Main.Instance.GuiManager.HasDialog<Scripts.UnityUI.Dialogs.CancelRoomConstructionDialog>());
        }

        private static bool Reload()
        {
            bool reloaded = false;
            Main.Instance.SceneController.OnGameInitComplete += () => reloaded = true;
            Main.Instance.SceneController.Reload(ReloadReason.Debug);
            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => reloaded || Time.realtimeSinceStartup > deadline);
            return reloaded;
        }

        /// <summary>
        /// Waits until every request sent has its answer handled (each answer sets the game's clock).
        /// </summary>
        private static bool ServerAnswered()
        {
            FieldInfo sending = typeof(ServerConnector).GetField("_sending", BindingFlags.NonPublic | BindingFlags.Instance);
            var queue = (System.Collections.ICollection) typeof(ServerConnector).GetField("_queue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ServerConnector.Instance);
            Func<bool> answered = () => queue.Count == 0 && !(bool) sending.GetValue(ServerConnector.Instance);
            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => answered() || Time.realtimeSinceStartup > deadline);
            return answered();
        }

        private static string StartServer()
        {
            if (_server == null)
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint) listener.LocalEndpoint).Port;
                listener.Stop();

                DirectoryInfo directory = new DirectoryInfo(AppContext.BaseDirectory);
                while (directory != null && !File.Exists(Path.Combine(directory.FullName, "Sh.csproj")))
                    directory = directory.Parent;
                _server = new global::Server.GameServer(port, File.ReadAllBytes(Path.Combine(directory.FullName, "data", "settings.bin")));
                _server.Start();
            }
            return _server.Url;
        }
    }
}
