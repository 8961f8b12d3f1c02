/*
 * Builds the pre-battle scouting view of an opponent's location: the player's squad, spells and
 * attack price on one side, and the defender's barracks workers and active defences on the other,
 * all pushed into one instantiated BattleInfoPanel. Init has to run before Start, because Start
 * and every helper read _location, which Init takes from Game.Instance.Location. Attacking and
 * changing opponent go through checker cases and then call actions injected from outside through
 * SetAttackCallback and SetChangeOpponentCallback. Once one is sent, a throbber shows and back
 * navigation is ignored until SetWaitingForResponse(false) is called from elsewhere. Leaving
 * reloads the scene with ReloadReason.ReturnFromVisit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh;
using Sh.Checkers;
using Sh.Defence;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units;
using Sh.Units.Power;
using Sh.Units.Stats;
using Sh.UnityUI.BattleInfo;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.Dialogs.UnitInfo;
using Sh.UnityUI.Screens.Components;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Screens
{
   public class ScoutScreen : BaseScreen
   {
      [SerializeField]
      private ScoutScreenHUD _hud;

      [SerializeField]
      private PriceView _attackPrice;

      [SerializeField]
      private PriceView _changeOpponentPrice;

      [SerializeField]
      private UnitWarriorSlot _slotPrefab;

      [SerializeField]
      private RectTransform _hideButtonArrow;

      [SerializeField]
      private RectTransform _unitsPanel;

      [SerializeField]
      private Button _attackButton;

      [SerializeField]
      private Button _changeOpponentButton;

      [SerializeField]
      private RectTransform _noUnitsPanel;

      [SerializeField]
      private BattleInfoPanel _battleInfoPanelPrefab;

      [SerializeField]
      private RectTransform _battleInfoPanelContainer;

      [SerializeField]
      private IconWithTooltip _spellSlot;

      [SerializeField]
      private IconWithTooltip _defenceIconPrefab;

      [SerializeField]
      private RectTransform _throbberBack;

      /// <summary>
      /// Set in Init by an 'as' cast, so it is null when the current location is not a
      /// ScoutedLocation; Start and the handlers dereference it without checking.
      /// </summary>
      private ScoutedLocation _location;
      /// <summary>
      /// Injected through SetAttackCallback and invoked only by GoToPvp, after its checker case
      /// passes.
      /// </summary>
      private Action _attackAction;
      /// <summary>
      /// Injected through SetChangeOpponentCallback and invoked only by ChangeOpponent, after its
      /// checker case passes.
      /// </summary>
      private Action _changeOpponentAction;
      /// <summary>
      /// Filled by InitUnits in squad order. The stats feed the go-to-PvP checker case, and the
      /// units list is handed to UnitInfoDialog for every attacker slot.
      /// </summary>
      private List<UnitStats> _attackerUnitStats;
      private List<Unit> _attackerUnits;
      /// <summary>
      /// Built lazily on the first GoToPvp call and reused when the checker calls GoToPvp again as
      /// its retry callback; Init resets it to null for a fresh screen.
      /// </summary>
      private CheckerCase _goToPvpCheckerCase;
      /// <summary>
      /// Starts true because the units panel begins in its shown position. The guards in ShowUnits
      /// and HideUnits depend on it, so the panel never gets shifted by 610 twice in the same
      /// direction.
      /// </summary>
      private bool _unitsShown = true;
      /// <summary>
      /// Changed only through SetWaitingForResponse, which also toggles the throbber. HandleBack
      /// ignores presses while it is true.
      /// </summary>
      private bool _waitingForResponse;
      private BattleInfoPanel _battleInfoPanel;

      protected void Start()
      {
         // The panel is created first because InitUnits, InitSpels and InitDefences all write into
         // its Attacker and Defender sides; RefreshViews runs only after every side has been
         // filled.
         _battleInfoPanel = Instantiate(_battleInfoPanelPrefab, _battleInfoPanelContainer, false);
         _battleInfoPanel.Attacker.SetTitle(Localization.Get("LID.YourSquad:"));
         _battleInfoPanel.Defender.SetTitle(Localization.Get("LID.TravelInfo.EnemySquad"));
         RefreshPrices();
         InitUnits();
         InitSpels();
         InitDefences();
         _battleInfoPanel.RefreshViews();
         // With an empty squad the attack button is only desaturated and stays clickable; OnAttack
         // then shows the no-workers message instead of starting a battle.
         if (_location.AttackerUnits.Count == 0)
         {
            _noUnitsPanel.gameObject.SetActive(true);
            _attackButton.image.material = Main.Instance.MaterialsCollection.DesaturateMaterial;
         }
      }

      public override void HandleBack()
      {
         if (!_waitingForResponse)
         {
            GoBack();
         }
      }

      public override bool ShouldBeCached()
      {
         return false;
      }

      /// <summary>
      /// Unlike HandleBack, this sets the waiting flag first, so the throbber covers the screen and
      /// further back presses are ignored while the reload runs.
      /// </summary>
      public void HandleGoHome()
      {
         SetWaitingForResponse(true);
         GoBack();
      }

      private void GoBack()
      {
         Main.Instance.SceneController.Reload(ReloadReason.ReturnFromVisit);
      }

      public void Init()
      {
         _location = Game.Instance.Location as ScoutedLocation;
         // Clears any checker case cached from an earlier visit so GoToPvp rebuilds it from this
         // location's squad and price.
         _goToPvpCheckerCase = null;
         _hud.Init(ProfileButtonClicked, LevelBar.LevelBarType.Scout);
      }

      private void RefreshPrices()
      {
         RefreshAttackPrice();
         RefreshChangeOpponentPriceAndButtonVisibility();
      }

      private void RefreshAttackPrice()
      {
         // Only the first resource of the attack price is displayed, and the price view is hidden
         // when the price has no values at all.
         Sh.Settings.Resources.Types.ResourceValue pvpOpponentPrice = _location.PvpPointInfo.AttackPrice.ValuesList.FirstOrDefault();
         if (pvpOpponentPrice == null)
         {
            _attackPrice.gameObject.SetActive(false);
            return;
         }

         // Affordability is checked against the whole price collection, not just the displayed
         // resource. If any resource is short, the displayed amount turns negative-coloured.
         ResourcesCollection insufficientResources = _location.OurResources.GetInsufficientResources(
            ResourcesCollection.CreateFromData(_location.PvpPointInfo.AttackPrice));
         if (insufficientResources.IsEmpty())
         {
            _attackPrice.Init(pvpOpponentPrice.Type, pvpOpponentPrice.Value, Palette.GetColor(Palette.Text.Inverted));
         }
         else
         {
            _attackPrice.Init(pvpOpponentPrice.Type, pvpOpponentPrice.Value, Palette.GetColor(Palette.Text.Negative));
         }
      }

      private void RefreshChangeOpponentPriceAndButtonVisibility()
      {
         var shouldShowButton =
            Main.Instance.Session.TravelMap.PvP.CanChangePvpOpponent(_location.PvpPointInfo,
                                                                     _location.AttackerThroneLevel);
         // Because && binds tighter than ||, the three clan conditions form one group: the button
         // also shows when the defender's owner belongs to the player's own clan, even if PvP
         // rules would not allow a change.
         shouldShowButton = shouldShowButton || Main.Instance.Session.ClanManager.IsPlayerInClan()
            && _location.Owner.ClanDataFromLocationLoad != null
            && _location.Owner.ClanDataFromLocationLoad.Id == Main.Instance.Session.ClanManager.GetPlayerClan().Id;
         // A revenge visit hides the button whatever the previous two conditions gave.
         shouldShowButton = shouldShowButton && !(_location.GetState() is LocationState.VisitStateRevenge);
         if (!shouldShowButton)
         {
            _changeOpponentButton.gameObject.SetActive(false);
            return;
         }

         // The shown price depends on the attacker's throne level. When it is affordable,
         // PriceView gets no colour argument, so it uses its own default colour.
         KeyValuePair<ResourceType, int> price = DataHelper.Pvp.GetChangePvpOpponentPrice(_location.AttackerThroneLevel);
         ResourcesCollection insufficientResources =
            _location.OurResources.GetInsufficientResources(new ResourcesCollection(price));
         if (insufficientResources.IsEmpty())
         {
            _changeOpponentPrice.Init(price.Key, price.Value);
         }
         else
         {
            _changeOpponentPrice.Init(price.Key, price.Value, Palette.GetColor(Palette.Elements.Negative));
         }
      }

      private void InitUnits()
      {
         int squadPower = 0;
         _attackerUnitStats = new List<UnitStats>();
         _attackerUnits = new List<Unit>();
         List<Transform> attackerSlotTransforms = new List<Transform>();
         // Always creates AttackerMaxSquadSize slots. The first AttackerUnits.Count of them get
         // units and the rest stay empty scout slots. Example: max 5 with 3 units gives 3 filled
         // slots and 2 empty ones; units beyond the maximum get no slot.
         for (int i = 0; i < _location.AttackerMaxSquadSize; i++)
         {
            UnitWarriorSlot unitWarriorSlot = Instantiate(_slotPrefab);

            if (i < _location.AttackerUnits.Count)
            {
               UnitEntry original = _location.AttackerUnits[i];
               // Builds a new UnitEntry from the original's fields with one argument fixed at 0. A
               // missing LastHealTimeStamp becomes null rather than the field's default value.
               UnitEntry unitEntry = new UnitEntry(
                  original.Id, original.Sex, original.Accepted, original.Name, original.PotentialId,
                  original.BaseStatsList, original.ChildState, 0, original.Pregnancy, original.CurrentStatsList,
                  original.SlotsList, original.BaseEquipmentsList,
                  original.HasLastHealTimeStamp ? original.LastHealTimeStamp : (int?) null, original.QueueState,
                  original.AcceptedSlotsList, original.PregnancyCooldown);
               Unit unit = UnitsManager.CreateUnitFromEntry(unitEntry);
               unit.gameObject.transform.position = new Vector3(-100, -100);
               // Healing for the displayed unit follows the attacker's own hospital or throne
               // settings from GetHealSettings, not those of the scouted location.
               unit.GetComponent<HealUnitComponent>().SetCustomHealSettings(GetHealSettings());
               // Clicking a filled attacker slot opens UnitInfoDialog with the full attacker list
               // and the player's own resources context.
               unitWarriorSlot.InitwithClickHandler(unit, true, false,
                                                    u =>
                                                    {
                                                       UnitInfoDialog dialog =
                                                          Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>();
                                                       UnitInfoDialogContext context = new UnitInfoDialogContext(true,
                                                          false, false, false,
                                                          OurResourcesContext.Instance);
                                                       dialog.Init(unit, _attackerUnits, context);
                                                    });
               // Squad power is summed only over filled slots; empty slots add nothing.
               squadPower += PowerHelper.FromUnit(unit, false);

               _attackerUnitStats.Add(unit.GetStats());
               _attackerUnits.Add(unit);
            }
            else
            {
               unitWarriorSlot.InitEmptyScout();
            }

            attackerSlotTransforms.Add(unitWarriorSlot.transform);
         }

         _battleInfoPanel.Attacker.SetUnits(attackerSlotTransforms);
         _battleInfoPanel.Attacker.SetPower(squadPower);

         int defenderPower = 0;
         List<Transform> defenderSlotTransforms = new List<Transform>();
         // Defenders are the workers of the first room whose type is BARRACKS in the scouted
         // location.
         RoomBase barrackRoom = Game.Instance.Location.Rooms.Find(item => item.Room.Type == Room.Types.Type.BARRACKS);
         List<Unit> defenderUnits = barrackRoom.GetWorkers().ToList();
         foreach (Unit unit in defenderUnits)
         {
            UnitWarriorSlot unitWarriorSlot = Instantiate(_slotPrefab);
            // A local function capturing defenderUnits, so the view-only dialog gets the whole
            // defender list alongside the clicked unit.
            void OnUnitClick(Unit unit)
            {
               UnitInfoDialog dialog = Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>();
               dialog.InitOnlyView(unit, false, defenderUnits);
            }
            unitWarriorSlot.InitwithClickHandler(unit, false, true, OnUnitClick);
            defenderSlotTransforms.Add(unitWarriorSlot.transform);
            defenderPower += PowerHelper.FromUnit(unit, false);
         }

         _battleInfoPanel.Defender.SetUnits(defenderSlotTransforms);
         _battleInfoPanel.Defender.SetPower(defenderPower);
      }

      /// <summary>
      /// Adds one tooltip icon per attacker spell, with icon and name looked up from spell data by
      /// id.
      /// </summary>
      private void InitSpels()
      {
         List<Transform> spellTransforms = new List<Transform>();
         foreach (var information in _location.AttackerSpells)
         {
            var icon = Instantiate(_spellSlot);
            var spell = DataHelper.Spells.GetSpell(information.Id);
            icon.Init(spell.Icon, spell.Name, true);
            spellTransforms.Add(icon.transform);
         }

         _battleInfoPanel.Attacker.SetSpells(spellTransforms, true);
      }

      private void InitDefences()
      {
         List<Transform> defenceTransforms = new List<Transform>();

         RoomBase arsenal = Game.Instance.Location.Rooms.Find(item => item.Room.Type == Room.Types.Type.ARSENAL);
         ArsenalRoom arsenalRoom = arsenal.GetComponent<ArsenalRoom>();

         // A defence is listed only when its type is unlocked, not currently upgrading, and has a
         // selected subtype; the subtype's data provides the icon and name.
         foreach (var type in arsenalRoom.GetDefenceTypes())
         {
            if (!type.IsUnlocked().Available || type.UpgradeState.IsUpgrading())
            {
               continue;
            }

            var subtype = type.GetSelectedSubtype();

            if (subtype == null)
            {
               continue;
            }

            var info = subtype.Data;

            var icon = Instantiate(_defenceIconPrefab);
            icon.Init(info.Icon, info.Name, true);
            defenceTransforms.Add(icon.transform);
         }

         _battleInfoPanel.Defender.SetDefences(defenceTransforms, false);
      }

      /// <summary>
      /// The gates run in order: the captcha battle-debuff check, then the empty-squad message,
      /// then a warning dialog when the defender's owner is in the player's clan. Any other target
      /// goes straight to GoToPvp.
      /// </summary>
      public void OnAttack()
      {
         if (!Main.Instance.Session.Captcha.CheckForBattleDebuff())
         {
            return;
         }

         if (_location.AttackerUnits.Count == 0)
         {
            Main.Instance.GuiManager.ShowMessage(
               Localization.Get("LID.Barracks.GoToBattleFailed.NoWorkers"), ColorUtils.Warning);
            return;
         }

         int playerClanId = Main.Instance.Session.ClanManager.GetPlayerClanSafe().Id;

         if (_location.Owner.ClanDataFromLocationLoad != null && playerClanId == _location.Owner.ClanDataFromLocationLoad.Id)
         {
            AttackWarningDialog dialog = Main.Instance.GuiManager.ShowDialog<AttackWarningDialog>();
            KeyValuePair<ResourceType, int> price = DataHelper.Pvp.GetChangePvpOpponentPrice(_location.AttackerThroneLevel);

            // The warning dialog offers changing opponent, with a price, only when PvP rules allow
            // it; otherwise it offers only the attack.
            if (Main.Instance.Session.TravelMap.PvP.CanChangePvpOpponent(_location.PvpPointInfo, _location.AttackerThroneLevel))
            {
               dialog.Init(price.Key, price.Value);
               dialog.OnAttack += GoToPvp;
               dialog.OnChangeOpponent += OnChangeOpponent;
            }
            else
            {
               dialog.Init();
               dialog.OnAttack += GoToPvp;
            }
         }
         else
         {
            GoToPvp();
         }
      }

      private void GoToPvp()
      {
         // A failed check shows a dialog and keeps GoToPvp as the retry, which reuses this cached
         // case instead of building a new one.
         if (_goToPvpCheckerCase == null)
         {
            ResourcesCollection price = ResourcesCollection.CreateFromData(_location.PvpPointInfo.AttackPrice);
            _goToPvpCheckerCase = CheckerCaseFactory.CreateForGoToPvp(_attackerUnitStats,
                                                                      _location.AttackerMaxSquadSize, price);
         }
         if (!ComplexChecker.CheckAndShowDialog(_goToPvpCheckerCase, GoToPvp))
         {
            return;
         }
         // After the checks pass, price colours are re-evaluated against current resources before
         // the request goes out.
         RefreshPrices();
         SetWaitingForResponse(true);
         _attackAction();
      }

      /// <summary>
      /// Nothing in this class sets the flag back to false, so the caller that handles the response
      /// has to clear it.
      /// </summary>
      public void SetWaitingForResponse(bool value)
      {
         _throbberBack.gameObject.SetActive(value);
         _waitingForResponse = value;
      }

      public void OnChangeOpponent()
      {
         ChangeOpponent();
      }

      private void ChangeOpponent()
      {
          // This price uses the session owner's throne room grade, while the price shown on screen
          // uses _location.AttackerThroneLevel.
          ResourcesCollection price =
              new ResourcesCollection(DataHelper.Pvp.GetChangePvpOpponentPrice(Main.Instance.Session.Owner.ThroneRoomGrade));
         CheckerCase checkerCase = CheckerCaseFactory.CreateForChangePvpOpponent(price);

         // Passes itself as the retry callback, so a check resolved in the dialog runs
         // ChangeOpponent again from the start.
         if (!ComplexChecker.CheckAndShowDialog(checkerCase, ChangeOpponent))
         {
            return;
         }
         RefreshPrices();
         SetWaitingForResponse(true);
         _changeOpponentAction();
      }

      private void ShowUnits()
      {
         if (_unitsShown)
         {
            return;
         }

         _unitsShown = true;
         // Slides the panel 610 units up over 0.75 seconds from its current local position, and
         // restores the arrow's normal horizontal scale.
         TweenPosition tween = TweenPosition.Begin(_unitsPanel.gameObject, 0.75f,
                                                   new Vector3(_unitsPanel.localPosition.x,
                                                               _unitsPanel.localPosition.y + 610));
         tween.method = UITweener.Method.EaseOut;
         _hideButtonArrow.localScale = new Vector3(1, 1);
      }

      private void HideUnits()
      {
         if (!_unitsShown)
         {
            return;
         }

         _unitsShown = false;
         // Mirror of ShowUnits: slides the panel 610 units down and flips the arrow horizontally
         // with an x scale of -1.
         TweenPosition tween = TweenPosition.Begin(_unitsPanel.gameObject, 0.75f,
                                                   new Vector3(_unitsPanel.localPosition.x,
                                                               _unitsPanel.localPosition.y - 610));
         tween.method = UITweener.Method.EaseOut;
         _hideButtonArrow.localScale = new Vector3(-1, 1);
      }

      public void UnitsButtonClicked()
      {
         if (_unitsShown)
         {
            HideUnits();
         }
         else
         {
            ShowUnits();
         }
      }

      public void ProfileButtonClicked()
      {
         ProfileDialog dialog = Main.Instance.GuiManager.ShowDialog<ProfileDialog>();
         // Opens the profile of the scouted location's owner, together with the PvP point's
         // location changes.
         dialog.Init(Game.Instance.Location.Owner.Id, _location.PvpPointInfo.LocationChanges);
      }

      public void SetAttackCallback(Action value)
      {
         _attackAction = value;
      }

      public void SetChangeOpponentCallback(Action value)
      {
         _changeOpponentAction = value;
      }

      /// <summary>
      /// With the HEALING_IMPROVEMENT feature and an attacker hospital grade above 0, the result
      /// comes from the room data whose type, grade and stack size all match. Otherwise it falls
      /// back to castle heal settings by throne level.
      /// </summary>
      public TimeInterval GetHealSettings()
      {
         if (Main.Instance.Session.Features.HasFeature(LocationFeature.Types.FeatureType.HEALING_IMPROVEMENT))
         {
            int hospitalGrade = _location.AttackerHospitalLevel;
            int hospitalStack = _location.AttackerHospitalStackSize;
            if (hospitalGrade > 0)
            {
               Room hospitalSettings = DataHelper.GetAllRooms().FirstOrDefault(item =>
                  item.Type == Room.Types.Type.HOSPITAL && item.Grade == hospitalGrade &&
                  item.StackSize == hospitalStack);
               if (hospitalSettings != null)
               {
                  return new TimeInterval(hospitalSettings.HealSettings.Interval, hospitalSettings.HealSettings.Value);
               }
            }
         }

         // A throne level of 0 is looked up as level 1; for example, level 0 returns the castle
         // settings for level 1, and level 4 returns those for level 4.
         return DataHelper.GetCastleHealSettings(_location.AttackerThroneLevel == 0 ? 1 : _location.AttackerThroneLevel);
      }
   }
}
