/*
 * Runs a fixed-step battle simulation from a prepared initial state: InitBattleCalculator builds
 * the calculator and reads modifiers and wave rosters, BeginBattle spawns the first waves, and
 * each Process call advances time by one frame until the state reaches End. Units, projectiles,
 * snails and defence objects are ticked in a set order each frame, with new projectiles and
 * summoned units buffered and merged after the tick. Battle-mode and dead-unit strategies decide
 * when the fight ends and how waves and zones change; the calculator offers them spawning,
 * zone-moving and position-search helpers. Every visible action is recorded through BattleEvents,
 * which GetBattleResult turns into the final result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Sh.ServerInteraction;
using static Sh.ServerInteraction.BattleInitialState.Types;
using static Sh.ServerInteraction.BattleObject.Types;
using static Sh.ServerInteraction.ClientBattleResult.Types;
using Sh.Settings;
using Sh.Units.Power;
using Sh.Units.Stats;
using Ability = Sh.Settings.Ability;
using AbilityDropSettings = Sh.ServerInteraction.BattleObject.Types.AbilityDropSettings;
using ObjectAbility = Sh.ServerInteraction.BattleObject.Types.ObjectAbility;
using UnitStatValue = Sh.Settings.UnitStatValue;

namespace BattleEmulation
{
	public class BattleCalculator : IBattleTimeProvider
	{
		/// <summary>
		/// Lifecycle of one battle: BeginBattle sets Begin, BeginFight sets Fight once units are
		/// placed and the camera is ready, and FinishBattle sets End. A zone change through
		/// ChangeZoneBattleBegin returns the state to Begin.
		/// </summary>
		public enum BattleState
		{
			None,
			Begin,
			Fight,
			End
		}

		/// <summary>
		/// Selects units relative to a side in GetObjectForces: Enemies are units whose current
		/// side differs, Teammates are units whose current side matches.
		/// </summary>
		public enum ForceType
		{
			Enemies,
			Teammates
		}

		private const double _framePeriod = 0.05; // 20 FPS
		/// <summary>
		/// Seconds the camera gets to travel to a new zone; MoveToZone adds it to the current time
		/// to get _cameraReadyTime.
		/// </summary>
		private const double _cameraMovePeriod = 4.0;

		public const int PlayerId = 0;
		public const int PlayerSummonerId = 0;
		/// <summary>
		/// Battle id of the defender-side player object that replays refunded abilities; it is
		/// negative so it stays apart from the player id 0.
		/// </summary>
		public const int RefundPlayerId = -100;

		/// <summary>
		/// Raised only when a queued player ability actually fires in Process; FinishBattle sets it
		/// to null.
		/// </summary>
		public Action<int, double> OnUsePlayerAbility;

		private IBattleModeStrategy _battleMode;
		private IDeadUnitManagementStrategy _winnerDeadUnitMovement;
		private IDeadUnitManagementStrategy _loserDeadUnitMovement;

		private bool _unitsReady;
		private double _cameraReadyTime;
		private bool _deadUnitsProcessed;

		private BattleSettings _battleSettings;
		/// <summary>
		/// Initial roster grouped by side, then wave number, built once in Init and read whenever a
		/// wave is spawned.
		/// </summary>
		private Dictionary<Side, Dictionary<int, List<Sh.ServerInteraction.BattleObject>>> _initialUnits;
		private IList<AbilityUsage> _refundPlayerAbilityUsages;

		private Rectd _field;
		/// <summary>
		/// Infinity until every unit has finished moving in the Begin state, so the Begin-to-Fight
		/// switch in Process cannot fire early.
		/// </summary>
		private double _fightStartTime = double.PositiveInfinity;

		/// <summary>
		/// Set whenever targets may have become stale (a death, a move finishing, a summon, a
		/// disable or teleport); Process re-targets all units once per frame when it is set.
		/// </summary>
		private bool _updateTargets;

		private int _attackerWaveNum;
		private int _defenderWaveNum;

		private Dictionary<WeaponRole, List<Vector2d>> _attackerLocationRules;
		private Dictionary<WeaponRole, List<Vector2d>> _defenderLocationRules;

		private int _attackersPower;
		private int _defendersPower;

		private readonly List<BattleUnit> _attackerUnitsList = new List<BattleUnit>();
		private readonly List<BattleUnit> _defenderUnitsList = new List<BattleUnit>();
		private readonly List<BattleUnit> _allUnitsList = new List<BattleUnit>();
		private readonly List<SnailUnit> _snailsList = new List<SnailUnit>();
		private readonly List<BattleDefenceObject> _defenceObjectsList = new List<BattleDefenceObject>();

		private readonly List<IBattleProjectile> _projectiles = new List<IBattleProjectile>();
		private readonly List<IBattleProjectile> _projectilesToAdd = new List<IBattleProjectile>();
		private readonly List<BattleUnit> _unitsToAdd = new List<BattleUnit>();
		private readonly List<BattleUnit> _unitsToRemove = new List<BattleUnit>();

		/// <summary>
		/// Units taken out of the active lists, kept by id so GetResultHealth can still report
		/// initial units that were removed.
		/// </summary>
		private readonly Dictionary<int, BattleUnit> _removedUnits = new Dictionary<int, BattleUnit>();

		private int _abilityInstanceId;
		/// <summary>
		/// Summoned units and snails take ids counting up from here, so the first summon gets 1001.
		/// </summary>
		private int _summonId = 1000;

		private double _battleTimeout;

		/// <summary>
		/// Per side, the unique-group abilities already used; CanUseUniqueAbility blocks other
		/// abilities of the same group. Clan battles clear a side's entry when it spawns a new
		/// troop.
		/// </summary>
		private readonly Dictionary<Side, List<BattleAbilityData>> _uniqueAbilitiesUsages
			= new Dictionary<Side, List<BattleAbilityData>>();
		
		/// <summary>
		/// Every damage type starts at a neutral factor of 1; DAMAGE_MULTIPLIER modifiers in Init
		/// overwrite single entries.
		/// </summary>
		private readonly Dictionary<DamageType, double> _globalDamageMultiplier
			= new Dictionary<DamageType, double>()
			{
				{DamageType.UNKNOWN_DAMAGE, 1},
				{DamageType.MAGICAL, 1},
				{DamageType.PHYSICAL, 1}
			};

		private IList<int> _disabledAbilities = new List<int>();
		private ConsecutiveWinsDebuffProvider _debuffProvider;
		private double _maxHealthMultiplier = 1;

		private readonly Dictionary<Side, double> _healMultiplier = new Dictionary<Side, double>()
		{
			{Side.ATTACKER, 1},
			{Side.DEFENDER, 1}
		};

		private readonly Dictionary<Side, double> _abilityCooldownMultiplier
			= new Dictionary<Side, double>()
			{
				{Side.ATTACKER, 1},
				{Side.DEFENDER, 1}
			};

		/// <summary>
		/// Private, so instances come only from InitBattleCalculator, which also calls Init.
		/// </summary>
		private BattleCalculator()
		{
		}

		public BattleState CurBattleState { get; private set; }
		public BattlePlayerObject PlayerBattleObject { get; private set; }
		public BattlePlayerObject DefenderPlayerBattleObject { get; private set; }
		public IList<AbilityUsage> PlayerAbilityUsages { get; private set; }
		public double BattleTime { get; private set; }
		public IBattleDataProvider DataProvider { get; private set; }
		public int LastWaveNum { get; private set; }
		public BattleType BattleType { get; private set; }
		public BattleEvents BattleEvents { get; private set; }
		public SyncedRandom SyncedRandom { get; private set; }

		/// <summary>
		/// Stores settings, seeds the shared random generator and applies battle modifiers, then
		/// groups the initial objects by side and wave. When a modifier type appears more than
		/// once, the last one overwrites earlier values.
		/// </summary>
		private void Init(BattleSettings battleSettings, IBattleDataProvider dataProvider)
		{
			_battleSettings = battleSettings;
			DataProvider = dataProvider;

			BattleType = _battleSettings.BattleState.BattleType;

			_battleTimeout = dataProvider.BattleData.GetBattleTimeout(_battleSettings.BattleState);

			// A field 18 wide and 10 tall with y from -5 to 5; CopyLocationRules later shifts it
			// to the current zone.
			_field = new Rectd(0, -5, 18, 10);
			BattleEvents = new BattleEvents(this);
			SyncedRandom = new SyncedRandom(_battleSettings.BattleState.RandomSeed);

			PlayerAbilityUsages = new List<AbilityUsage>();
			_refundPlayerAbilityUsages = new List<AbilityUsage>();

			var enableTeleport = true;
			foreach (var m in _battleSettings.BattleState.ModifiersList)
			{
				switch (m.Type)
				{
					case BattleModifier.Types.BattleModifierType.DISABLE_CORPSE_TELEPORTATION:
						enableTeleport = false;
						break;
					case BattleModifier.Types.BattleModifierType.CONSECUTIVE_WINS_DEBUFF:
						var ext = m.GetExtension(ConsecutiveWinsDebuffModifier.Ext);
						
						_debuffProvider = new ConsecutiveWinsDebuffProvider(
							ext.ModifiersList.Select(f =>(double)f).ToList());
						break;
					case BattleModifier.Types.BattleModifierType.DAMAGE_MULTIPLIER:
						var val = m.GetExtension(DamageMultiplierModifier.Ext);
						_globalDamageMultiplier[val.DamageType] = val.Value;
						break;
					case BattleModifier.Types.BattleModifierType.DISABLE_ABILITIES:
						var dis = m.GetExtension(DisableAbilitiesModifier.Ext);
						_disabledAbilities = dis.AbilitiesList;
						break;
					case BattleModifier.Types.BattleModifierType.MAX_HEALTH_MULTIPLIER:
						var max = m.GetExtension(MaxHealthMultiplierModifier.Ext);
						_maxHealthMultiplier = max.Value;
						break;
					
					case BattleModifier.Types.BattleModifierType.HEAL_MULTIPLIER:
						var heal = m.GetExtension(ValueMultiplierModifier.Ext);
						_healMultiplier[Side.ATTACKER] = heal.AttackerValue;
						_healMultiplier[Side.DEFENDER] = heal.DefenderValue;
						break;
					case BattleModifier.Types.BattleModifierType.ABILITY_COOLDOWN_MULTIPLIER:
						var cde = m.GetExtension(ValueMultiplierModifier.Ext);
						_abilityCooldownMultiplier[Side.ATTACKER] = cde.AttackerValue;
						_abilityCooldownMultiplier[Side.DEFENDER] = cde.DefenderValue;
						break;
				}
			}

			CreateBattleStrategies(enableTeleport);

			_initialUnits = new Dictionary<Side, Dictionary<int, List<Sh.ServerInteraction.BattleObject>>>
			{
				{Side.ATTACKER, new Dictionary<int, List<Sh.ServerInteraction.BattleObject>>()},
				{Side.DEFENDER, new Dictionary<int, List<Sh.ServerInteraction.BattleObject>>()}
			};
			foreach (var obj in _battleSettings.BattleState.ObjectsList)
			{
				var side = obj.Side;
				var waveNum = obj.WaveNum;
				// Waves with no objects never get a key, which HasInitialUnits relies on to tell
				// whether a wave exists.
				if (!_initialUnits[side].ContainsKey(waveNum))
				{
					_initialUnits[side].Add(waveNum, new List<Sh.ServerInteraction.BattleObject>());
				}
				_initialUnits[side][waveNum].Add(obj);

				// LastWaveNum ends as the highest wave number found on either side; it stays 0 if
				// there are no objects.
				if (waveNum > LastWaveNum)
				{
					LastWaveNum = waveNum;
				}
			}
		}

		/// <summary>
		/// Picks the battle-mode strategy and the two dead-unit strategies by battle type. Clan,
		/// portal and wave battles teleport the winning side's corpses unless the teleport was
		/// disabled, otherwise all dead units are removed with a delay; any other type does nothing
		/// with corpses.
		/// </summary>
		private void CreateBattleStrategies(bool teleportEnabled)
		{
			switch (BattleType)
			{
				case BattleType.CLAN_BATTLE_TYPE:
					_battleMode = new TroopsBattleModeStrategy(this);
					_winnerDeadUnitMovement = teleportEnabled
						? (IDeadUnitManagementStrategy) new TeleportDeadStrategy(this)
						: new DelayedDeadRemovalStrategy(this);
					_loserDeadUnitMovement = new DelayedDeadRemovalStrategy(this);
					break;
				case BattleType.PORTAL_BATTLE_TYPE:
				case BattleType.PVE_WITH_WAVES_BATTLE_TYPE:
					_battleMode = new WavesBattleModeStrategy(this);
					_winnerDeadUnitMovement = teleportEnabled
						? (IDeadUnitManagementStrategy) new TeleportDeadStrategy(this)
						: new DelayedDeadRemovalStrategy(this);
					_loserDeadUnitMovement = new DelayedDeadRemovalStrategy(this);
					break;
				default:
					_battleMode = new DefaultBattleModeStrategy(this);
					_winnerDeadUnitMovement = new EmptyDeadMovementStrategy();
					_loserDeadUnitMovement = new EmptyDeadMovementStrategy();
					break;
			}
		}

		/// <summary>
		/// Copies the list because Process removes entries from it as they fire.
		/// </summary>
		public void SetPlayerAbilityUsages(IList<AbilityUsage> playerAbilityUsages)
		{
			PlayerAbilityUsages = new List<AbilityUsage>(playerAbilityUsages);
		}

		public bool BattleInProgress()
		{
			return CurBattleState != BattleState.None &&
			       CurBattleState != BattleState.End;
		}

		/// <summary>
		/// One simulation frame. Time moves first, so the timeout check sees the new time; then
		/// movement, lifetimes, the fight tick, the merge of buffered units, removals, re-targeting
		/// and state transitions run in that order, and the result check comes last so it sees the
		/// settled state of the frame.
		/// </summary>
		public void Process()
		{
			if (!BattleInProgress())
			{
				return;
			}

			BattleTime += _framePeriod;

			if (BattleTime >= _battleTimeout)
			{
				// A clan battle that runs out of time ends as a draw to be repeated; every other
				// type reports a timeout.
				var battleResult = (BattleType) == BattleType.CLAN_BATTLE_TYPE
					? BattleResultType.DRAW_REPEAT_BATTLE
					: BattleResultType.TIMEOUT;
				FinishBattle(battleResult);
				return;
			}

			foreach (var unit in _attackerUnitsList)
			{
				unit.ProcessMove(BattleTime);
			}

			foreach (var unit in _defenderUnitsList)
			{
				unit.ProcessMove(BattleTime);
			}

			// Units and snails have a limited life; once the remaining time falls to 0.01 or below
			// they die at once. With a 0.05 frame, a life of 0.2 ends on the fourth frame.
			foreach (var unit in _allUnitsList)
			{
				if (unit.IsAlive())
				{
					unit.LifeTime -= _framePeriod;
					if (unit.LifeTime <= 0.01)
					{
						unit.SuddenDeath();
					}
				}
			}

			foreach (var snail in _snailsList)
			{
				if (snail.IsAlive())
				{
					snail.LifeTime -= _framePeriod;
					if (snail.LifeTime <= 0.01)
					{
						snail.SuddenDeath();
					}
				}
			}

			if (CurBattleState == BattleState.Fight)
			{
				// Projectiles created during the previous frame join the list only here, so
				// anything added while the loop below runs waits for the next frame instead of
				// changing the list under enumeration.
				_projectiles.AddRange(_projectilesToAdd);
				_projectilesToAdd.Clear();

				foreach (var proj in _projectiles)
				{
					proj.Process(BattleTime);
				}

				// Removal goes by index with a step back, so the element that shifts into slot i
				// is still checked.
				for (var i = 0; i < _projectiles.Count; i++)
				{
					if (_projectiles[i].Hit)
					{
						_projectiles.RemoveAt(i);
						i--;
					}
				}

				if (PlayerBattleObject != null)
				{
					PlayerBattleObject.ProcessFight(BattleTime);
					if (PlayerAbilityUsages != null)
					{
						var usedAbilities = new List<AbilityUsage>();
						// A usage fires when its time is before BattleTime + 0.01, so overdue ones
						// fire too. It is dropped whether or not UseAbility succeeded, and removal
						// happens after the loop because the list is being enumerated.
						foreach (var usage in PlayerAbilityUsages)
						{
							if (usage.UseTime - BattleTime < 0.01)
							{
								if (PlayerBattleObject.UseAbility(usage.ObjectAbilityId))
								{
									if (OnUsePlayerAbility != null)
									{
										OnUsePlayerAbility(usage.ObjectAbilityId, BattleTime);
									}
								}
								usedAbilities.Add(usage);
							}
						}
						foreach (var ab in usedAbilities)
						{
							PlayerAbilityUsages.Remove(ab);
						}
						usedAbilities.Clear();
					}
				}

				if (DefenderPlayerBattleObject != null)
				{
					DefenderPlayerBattleObject.ProcessFight(BattleTime);

					if (_refundPlayerAbilityUsages != null && 
						_refundPlayerAbilityUsages.Count > 0)
					{
						// Refunds iterate over a copy so entries can be removed inside the loop.
						// Unlike player usages, they fire only within 0.01 of the current time; a
						// refund time that was skipped stays queued.
						foreach (var usage in new List<AbilityUsage>(_refundPlayerAbilityUsages))
						{
							if (Math.Abs(usage.UseTime - BattleTime) < 0.01)
							{
								DefenderPlayerBattleObject.UseAbility(usage.ObjectAbilityId);
								_refundPlayerAbilityUsages.Remove(usage);
							}
						}
					}
				}
				
				foreach (var unit in _attackerUnitsList)
				{
					unit.ProcessFight(BattleTime);
				}

				foreach (var unit in _defenderUnitsList)
				{
					unit.ProcessFight(BattleTime);
				}

				foreach (var def in _defenceObjectsList)
				{
					def.ProcessFight(BattleTime);
				}

				foreach (var snail in _snailsList)
				{
					snail.Process(BattleTime);
				}
			}

			// New units need targets, and existing units may need to retarget onto them.
			_updateTargets = _unitsToAdd.Count > 0 || _updateTargets;

			// Summoned units were held back during the tick; they get the current time and join
			// the list of their default side, not their possibly inverted current side.
			foreach (var unitToAdd in _unitsToAdd)
			{
				unitToAdd.SetCurTime(BattleTime);
				var list = unitToAdd.DefaultSide != Side.ATTACKER ?
					_defenderUnitsList : _attackerUnitsList;
				list.Add(unitToAdd);
				_allUnitsList.Add(unitToAdd);
			}
			_unitsToAdd.Clear();

			foreach (var unitToRemove in _unitsToRemove)
			{
				RemoveUnit(unitToRemove);
			}
			_unitsToRemove.Clear();

			// Walking backwards keeps indices valid while dead snails are removed.
			for (var i = _snailsList.Count - 1; i >= 0; i--)
			{
				var snail = _snailsList[i];
				if (snail.IsDead())
				{
					BattleEvents.UnitDestroy(snail.Id);
					_snailsList.RemoveAt(i);
				}
			}

			if (_updateTargets)
			{
				UpdateUnitsTarget();
			}

			TryDropResurrectors();

			if (CurBattleState == BattleState.Begin)
			{
				// The dead-unit strategies start one second before the camera arrives. For
				// example, with _cameraReadyTime at 12.0 they run on the first frame at or after
				// 11.0.
				if (!_deadUnitsProcessed)
				{
					if (BattleTime >= (_cameraReadyTime - 1.0))
					{
						_winnerDeadUnitMovement.OnFightReady();
						_loserDeadUnitMovement.OnFightReady();

						_deadUnitsProcessed = true;
					}
				}

				if (BattleTime >= _fightStartTime)
				{
					BeginFight();
				}
			}

			TryDiscardInvertSide();
			
			CheckBattleResult();
		}

		/// <summary>
		/// Ends side inversion once the mind-controlled units are all that's left standing on a
		/// side, so a side cannot keep fighting with only flipped units.
		/// </summary>
		private void TryDiscardInvertSide()
		{
			TryDiscardInvertSide(_attackerUnitsList);
			TryDiscardInvertSide(_defenderUnitsList);
		}

		private void TryDiscardInvertSide(List<BattleUnit> units)
		{
			// Lists are grouped by default side, so a unit whose current side differs from its
			// default has been switched.
			if (units.All(u => u.Side == u.DefaultSide))
			{
				return;
			}

			var mindControlledUnits = units.Where(u => u.Side != u.DefaultSide).ToList();
			// True when each unit in the list is dying, dead, or switched. For example, a list
			// holding one dead unit and one switched unit passes, and the switched unit loses all
			// its INVERT_UNIT_SIDE effects.
			var mindControlledUnitsAreAlive = units.All(u =>
				u.IsDying() || u.IsDead() || mindControlledUnits.Contains(u));
			
			if (mindControlledUnitsAreAlive)
			{
				foreach (var u in mindControlledUnits)
				{
					var eff = u.GetEffectAbilitiesByType(Ability.Types.Type.INVERT_UNIT_SIDE);
					foreach (var e in eff)
					{
						u.StopEffectAbility(e);
					}
				}
			}
		}

		/// <summary>
		/// Runs a whole battle without pauses; it relies on Process eventually reaching End, at the
		/// latest through the battle timeout.
		/// </summary>
		public void AutoCalculateFight()
		{
			BeginBattle();
			while (CurBattleState != BattleState.End)
			{
				Process();
			}
		}

		/// <summary>
		/// Removal from all three lists is unconditional and harmless for lists that don't hold the
		/// unit; the unit is kept in _removedUnits for result reporting.
		/// </summary>
		public void RemoveUnit(BattleUnit unit)
		{
			_attackerUnitsList.Remove(unit);
			_defenderUnitsList.Remove(unit);
			_allUnitsList.Remove(unit);
			_removedUnits[unit.Id] = unit;
		}

		public void UpdateTargetsRequired()
		{
			_updateTargets = true;
		}

		/// <summary>
		/// Pre-increment, so the first id handed out is 1.
		/// </summary>
		public int GetAbilityInstanceId()
		{
			return ++_abilityInstanceId;
		}

		/// <summary>
		/// During Begin, each finished move checks whether every unit has stopped; the first time
		/// they all have, the fight is set to start at least one second later and not before the
		/// camera is ready. For example, at time 3.0 with camera ready at 5.0 the fight starts at
		/// 5.0. During Fight a finished move only asks for re-targeting.
		/// </summary>
		public void OnUnitMoveDone(int id, Vector2d curPos, bool teleport = false)
		{
			BattleEvents.MoveDone(id, curPos, teleport);

			if (CurBattleState == BattleState.Begin)
			{
				if (!_unitsReady)
				{
					_unitsReady = _allUnitsList.All(unit => !unit.IsMoving());
					if (_unitsReady)
					{
						_fightStartTime = Math.Max(BattleTime + 1.0, _cameraReadyTime);
					}
				}
			}
			else if (CurBattleState == BattleState.Fight)
			{
				UpdateTargetsRequired();
			}
		}

		public void AddProjectile(IBattleProjectile proj)
		{
			_projectilesToAdd.Add(proj);

			// The event is emitted now even though the projectile joins the processed list only on
			// the next frame.
			BattleEvents.AddProjectile(proj.SourceObject, proj.EmitterObject, proj.TargetUnit, proj.AbilityData);
		}

		public void AbilityUse(BattleObject source, BattleTarget target, BattleAbilityData abilityData)
		{
			BattleEvents.AbilityUse(source, target, abilityData);

			CheckActivateAbilities(ActivateType.ON_ABILITY_START, abilityData,
				source, target.TargetObject, 0, null, AbilityCastContext.Default);
		}

		public void ApplyAbilityResult(int id, int targetId, BattleAbilityData abilityData)
		{
			if (abilityData.Ability.Type == Ability.Types.Type.DISABLE ||
			    abilityData.Ability.Type == Ability.Types.Type.TELEPORT)
			{
				UpdateTargetsRequired();
			}

			BattleEvents.ApplyAbilityResult(id, targetId, abilityData);
		}

		/// <summary>
		/// Initial units and healable units stay in the active lists after death, so they can be
		/// healed, moved by dead-unit strategies or reported in results; only other dead units are
		/// queued for removal, once each.
		/// </summary>
		public void UnitDie(BattleUnit deadUnit)
		{
			UpdateTargetsRequired();

			BattleEvents.UnitDie(deadUnit);

			CheckAbilityDrop(deadUnit);

			UnitCountChanged(deadUnit);

			if (!deadUnit.Initial && !deadUnit.Healable && !_unitsToRemove.Contains(deadUnit))
			{
				_unitsToRemove.Add(deadUnit);
			}
		}

		/// <summary>
		/// Broadcasts a trigger to every active unit; units still waiting in _unitsToAdd are not
		/// asked.
		/// </summary>
		public void CheckActivateAbilities(ActivateType activateType,
			BattleAbilityData dependedAbilityData, BattleObject source, BattleObject target,
			int dependedValue, List<int> dependedAbilityTargets, AbilityCastContext context)
		{
			foreach (var unit in _allUnitsList)
			{
				unit.CheckActivateAbilities(activateType, dependedAbilityData,
					source, target, dependedValue, dependedAbilityTargets, context);
			}
		}

		public void CheckActivateAbilities(ActivateType activateType,
			BattleAbilityData dependedAbilityData, BattleObject source, BattleObject target, int dependedValue)
		{
			CheckActivateAbilities(activateType, dependedAbilityData, source, target, dependedValue, null,
				AbilityCastContext.Default);
		}

		private void DropAbility(int unitId, int objectAbilityId)
		{
			AddPlayerAbility(objectAbilityId);
			BattleEvents.DropAbility(unitId, objectAbilityId);
		}

		/// <summary>
		/// Rolls once for the player when an enemy of the player's side dies. The same roll is
		/// compared with every drop setting, using the boss chance for MOBBOSS mobs. For example, a
		/// roll of 0.3 against mob chances 0.5 and 0.2 keeps only the first; settings already at
		/// their capacity are dropped, and one of the rest is picked at random.
		/// </summary>
		private void CheckAbilityDrop(BattleUnit unit)
		{
			if (PlayerBattleObject == null || PlayerBattleObject.AbilitiesDropSettings == null ||
			    PlayerBattleObject.AbilitiesDropSettings.Count == 0)
			{
				return;
			}

			if (unit.Side == PlayerBattleObject.Side)
			{
				return;
			}

			var isBossUnit = false;
			var mobSettings = DataProvider.GetMobSettings(unit.SourceDataId);
			if (mobSettings != null)
			{
				isBossUnit = mobSettings.BattleClass == BattleClassType.MOBBOSS;
			}

			var curDropChance = SyncedRandom.RangeNormalized();
			var availableAbilitiesForDrop = new List<AbilityDropSettings>();
			foreach (var dropSetting in PlayerBattleObject.AbilitiesDropSettings)
			{
				var dropChance = !isBossUnit ? dropSetting.MobDropChance : dropSetting.BossDropChance;
				if (curDropChance <= dropChance)
				{
					availableAbilitiesForDrop.Add(dropSetting);
				}
			}

			// Filtering by index with a step back keeps the element shifted into slot i from being
			// skipped.
			for (var i = 0; i < availableAbilitiesForDrop.Count; i++)
			{
				var count = PlayerBattleObject.GetAbilitiesCount(availableAbilitiesForDrop[i].ObjectAbilityId);
				if (availableAbilitiesForDrop[i].CapacityLimit <= count)
				{
					availableAbilitiesForDrop.RemoveAt(i);
					i--;
				}
			}

			if (availableAbilitiesForDrop.Count == 0)
			{
				return;
			}

			var dropedAbility = availableAbilitiesForDrop[SyncedRandom.Range(0, availableAbilitiesForDrop.Count)];
			DropAbility(unit.Id, dropedAbility.ObjectAbilityId);
		}

		private void AddPlayerAbility(int objectAbilityId)
		{
			if (PlayerBattleObject == null)
			{
				return;
			}
			PlayerBattleObject.AddAbility(objectAbilityId);
		}

		/// <summary>
		/// Only a running fight can end here; the strategy may change the DEFEAT default through
		/// the ref argument when it reports that the battle is over.
		/// </summary>
		private void CheckBattleResult()
		{
			if (CurBattleState != BattleState.Fight)
			{
				return;
			}

			var battleResult = BattleResultType.DEFEAT;
			if (_battleMode.TryFinishBattle(ref battleResult))
			{
				FinishBattle(battleResult);
			}
		}

		/// <summary>
		/// Nothing happens without a CONSECUTIVE_WINS_DEBUFF modifier. A negative count sends the
		/// debuff event for the defender side, otherwise for the attacker side.
		/// </summary>
		public void UpdateConsecutiveWins(int consecutiveWins)
		{
			if (_debuffProvider == null)
			{
				return;
			}

			_debuffProvider.UpdateDebuffModifier(consecutiveWins);
			
			var attackerSide = consecutiveWins < 0 ? Side.DEFENDER : Side.ATTACKER;
			BattleEvents.SetGlobalDebuff(attackerSide,
				Math.Abs(_debuffProvider.GetDebuffMultiplier(attackerSide, false)));
		}

		/// <summary>
		/// Maps each initial unit's battle id to its source data id and its health rounded to an
		/// integer. Removed units are matched by default side, active ones by the list they are in.
		/// </summary>
		private Dictionary<int,  KeyValuePair<int, int>> GetResultHealth(Side side)
		{
			var res = new Dictionary<int, KeyValuePair<int, int>>();
			var units = side == Side.ATTACKER ? _attackerUnitsList : _defenderUnitsList;
			var initialUnits = _removedUnits.Values.Where(u => u.DefaultSide == side).Concat(units).Where(u => u.Initial);
			foreach (var unit in initialUnits)
			{
				res[unit.Id] = new KeyValuePair<int, int>(unit.SourceDataId,
					(int) Math.Round(unit.GetCurStat(UnitStat.HEALTH)));
			}

			return res;
		}

		/// <summary>
		/// Movement, dying units, running and pending abilities are all settled before the state
		/// becomes End, so the finish event carries the final health values.
		/// </summary>
		private void FinishBattle(BattleResultType battleResult)
		{
			StopAllMovements();
			PlayDeathAnimations();
			StopAllAbilities();
			AbortPendingAbilities();

			foreach (var snail in _snailsList)
			{
				snail.SuddenDeath(true);
			}

			CurBattleState = BattleState.End;

			BattleEvents.FinishBattle(battleResult, GetResultHealth(Side.ATTACKER), GetResultHealth(Side.DEFENDER));

			OnUsePlayerAbility = null;
		}

		private void PlayDeathAnimations()
		{
			foreach (var unit in _allUnitsList)
			{
				if (unit.IsDying())
				{
					BattleEvents.UnitDie(unit);
				}
			}
		}

		private void StopAllAbilities()
		{
			foreach (var unit in _allUnitsList)
			{
				unit.StopAllAbilities();
			}
		}

		private void AbortPendingAbilities()
		{
			foreach (var unit in _allUnitsList)
			{
				unit.AbortPendingAbilities();
			}
		}

		/// <summary>
		/// Looks for a free spot for a circle of the given radius, first at nearPoint, then on
		/// rings of growing radius in steps of half the object radius, out to maxDistance. Each
		/// ring is split into cells about half a radius long. For radius 1 and a 360 degree search,
		/// the first ring at 0.5 has length about 3.14, so 7 cells of about 51.4 degrees, tried as
		/// 0, +51.4, -51.4 and so on. Returns null when nothing fits inside the field.
		/// </summary>
		private Vector2d? CircularSearch(int? nearUnitId, Vector2d nearPoint, double nearPointRadius,
			double maxDistance, double searchAngle, double startAngleDeg = 0)
		{
			if (CanStayInZone(nearUnitId, nearPoint, nearPointRadius, 1.0))
			{
				return nearPoint;
			}

			var halfAngle = searchAngle / 2;
			var halfRadius = nearPointRadius / 2;

			for (var curDist = halfRadius; curDist <= maxDistance; curDist += halfRadius)
			{
				var bayLength = 2 * (Math.PI) * curDist / (360 / searchAngle);
				var cellCount = (int) Math.Ceiling((bayLength / halfRadius));
				var stepAngle = (searchAngle / cellCount);
				for (double i = 0; Math.Abs(i) <= halfAngle; i = NextAngle(i, stepAngle))
				{
					//Calc coordinates of the new ball on the circle
					var radians = EMath.DegToRad(startAngleDeg + i);
					var x = Math.Round(nearPoint.x + curDist * Math.Cos(radians), 4);
					var y = Math.Round(nearPoint.y + curDist * Math.Sin(radians), 4);
					var pos = new Vector2d(x, y);
					if (_field.Contains(pos) && CanStayInZone(nearUnitId, pos, nearPointRadius, 1.0))
					{
						return pos;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Finds the spot closest to nearPoint that lies within maxDistance of targetPoint. If
		/// nearPoint is already in range and free it is kept. Otherwise rings around the target are
		/// tried from the outside in, starting from the heading towards nearPoint and fanning out;
		/// the search stops once even the straight-on point of a ring is farther from nearPoint
		/// than the best spot found.
		/// </summary>
		private Vector2d? DirectionalSearch(int? nearUnitId, Vector2d nearPoint, double nearPointRadius,
			Vector2d targetPoint, double maxDistance, double searchAngle)
		{
			var targetVector = targetPoint - nearPoint;
			if (targetVector.sqrMagnitude <= maxDistance * maxDistance &&
			    _field.Contains(nearPoint) && CanStayInZone(nearUnitId, nearPoint, nearPointRadius, 1.0))
			{
				return nearPoint;
			}

			Vector2d? result = null;

			var targetDirection = (nearPoint - targetPoint).normalized;
			var direction = Vector2d.Angle(Vector2d.right, targetDirection);
			var cross = Vector3d.Cross(Vector2d.right, targetDirection);
			// The angle from the x axis carries no sign by itself; a negative cross product puts
			// the heading below the axis, so it is mapped into the range 180 to 360.
			if (cross.z < 0)
			{
				direction = 360 - direction;
			}

			var closestDistance = double.PositiveInfinity;
			var halfAngle = searchAngle / 2;
			var halfRadius = nearPointRadius / 2;
			var radians = EMath.DegToRad(direction);
			var cos = Math.Cos(radians);
			var sin = Math.Sin(radians);
			// Rings shrink by half the object radius each step; for example, maxDistance 2 and
			// radius 1 gives rings at 2, 1.5, 1 and 0.5.
			for (var curDist = maxDistance; curDist >= float.Epsilon; curDist -= halfRadius)
			{
				var x = Math.Round(targetPoint.x + curDist * cos, 4);
				var y = Math.Round(targetPoint.y + curDist * sin, 4);
				var bestPos = new Vector2d(x, y);
				var toPosByTargetLen = bestPos - nearPoint;
				if (toPosByTargetLen.sqrMagnitude > closestDistance)
				{
					return result;
				}

				var bayLength = 2 * (Math.PI) * curDist / (360 / searchAngle);
				var cellCount = (int) Math.Ceiling((bayLength / halfRadius));
				var stepAngle = (searchAngle / cellCount);
				for (double i = 0; Math.Abs(i) <= halfAngle; i = NextAngle(i, stepAngle))
				{
					//Calc coordinates of the new ball on the circle
					var degRad = EMath.DegToRad(direction + i);
					x = Math.Round(targetPoint.x + curDist * Math.Cos(degRad), 4);
					y = Math.Round(targetPoint.y + curDist * Math.Sin(degRad), 4);
					var pos = new Vector2d(x, y);

					var toPosLen = (pos - nearPoint).sqrMagnitude;
					if (toPosLen < closestDistance && _field.Contains(pos) &&
					    CanStayInZone(nearUnitId, pos, nearPointRadius, 1.0))
					{
						closestDistance = toPosLen;
						// After a hit, later rings only fan out as wide as the angle that
						// succeeded, since a wider angle on a smaller ring would not come closer.
						halfAngle = Math.Abs(i);
						result = pos;
						break;
					}
				}
			}

			return result;
		}

		public List<BattleUnit> GetObjectForces(BattleObject curObject, ForceType type,
			bool includeNotAdded)
		{
			return GetObjectForces(curObject.Side, type, includeNotAdded);
		}

		/// <summary>
		/// Grouping uses each unit's current side, so switched units count for the side they now
		/// fight for. Pending summons are included only on request.
		/// </summary>
		public List<BattleUnit> GetObjectForces(Side side, ForceType type,
			bool includeNotAdded)
		{
			var result = new List<BattleUnit>();
			foreach (var unit in _allUnitsList)
			{
				if ((type == ForceType.Teammates && unit.Side == side) ||
				    (type == ForceType.Enemies && unit.Side != side))
				{
					result.Add(unit);
				}
			}

			if (includeNotAdded)
			{
				foreach (var unit in _unitsToAdd)
				{
					if ((type == ForceType.Teammates && unit.Side == side) ||
					    (type == ForceType.Enemies && unit.Side != side))
					{
						result.Add(unit);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Searches a half-circle cone within attack range plus the target's radius; if no spot is
		/// found the attacker keeps its position and a warning is logged.
		/// </summary>
		public Vector2d GetAttackPos(int attackerId, double attackerRadius, double attackRange, Vector2d attackerPos,
			Vector2d targetPos, double targetRadius)
		{
			var bestPos = DirectionalSearch(attackerId, attackerPos, attackerRadius, targetPos,
				attackRange + targetRadius, 180);
			if (bestPos == null)
			{
				PortableLog.Warning("Can't find pos : " + attackerId + " attackerPos " + attackerPos +
				                    " targetPos : " + targetPos);
				return attackerPos;
			}

			return (Vector2d) bestPos;
		}

		/// <summary>
		/// Resets time and power totals and spawns the current wave of both sides at zone 0; the
		/// wave counters are not reset here.
		/// </summary>
		public void BeginBattle()
		{
			BattleTime = 0;
			CurBattleState = BattleState.Begin;

			CopyLocationRules(0);

			_attackersPower = 0;
			_defendersPower = 0;

			CreateInitialUnits(Side.ATTACKER, _attackerWaveNum);
			CreateInitialUnits(Side.DEFENDER, _defenderWaveNum);

			BattleEvents.BeginFight();
		}

		/// <summary>
		/// Fires a unit-count trigger for each side that still has a living unit, then gives every
		/// unit its first target.
		/// </summary>
		private void BeginFight()
		{
			CurBattleState = BattleState.Fight;

			var attacker = _attackerUnitsList.FirstOrDefault(u => !u.IsDead());
			if (attacker != null)
			{
				UnitCountChanged(attacker);
			}

			var defender = _defenderUnitsList.FirstOrDefault(u => !u.IsDead());
			if (defender != null)
			{
				UnitCountChanged(defender);
			}

			UpdateUnitsTarget();
		}

		/// <summary>
		/// Counts the source's non-dead teammates, including those still waiting to be added, and
		/// passes the count to the UNIT_COUNT_CHANGED triggers.
		/// </summary>
		public void UnitCountChanged(BattleObject source)
		{
			var units = source.TeammateUnits(true);
			var accessibleCount = units.Count(u => !u.IsDead());
			CheckActivateAbilities(ActivateType.UNIT_COUNT_CHANGED,
				null, source, source, accessibleCount, null, AbilityCastContext.Default);
		}

		/// <summary>
		/// A unit counts when its circle overlaps the search circle, touching included. For
		/// example, a centre at (0,0) with radius 1 and a unit at (1.5,0) with radius 0.5 gives
		/// 2.25 − 2.25 = 0, so it is included. A tolerance above 1 scales the squared distance up
		/// and so shrinks the match.
		/// </summary>
		public List<BattleUnit> GetUnitsInCircle(Vector2d center, double radius, double tolerance = 1)
		{
			var result = new List<BattleUnit>();
			foreach (var unit in _allUnitsList)
			{
				var distance = (center - unit.CurPos).sqrMagnitude * tolerance;
				var rad = radius + unit.Radius;
				if (Math.Round(distance - rad * rad, 4) < float.Epsilon)
				{
					result.Add(unit);
				}
			}

			foreach (var unit in _unitsToAdd)
			{
				var distance = (center - unit.CurPos).sqrMagnitude * tolerance;
				var rad = radius + unit.Radius;
				if (Math.Round(distance - rad * rad, 4) < float.Epsilon)
				{
					result.Add(unit);
				}
			}

			return result;
		}

		public List<BattleUnit> GetUnitsInRect(Vector2d center, double width, double height)
		{
			var result = new List<BattleUnit>();
			var units = new List<BattleUnit>(_allUnitsList);
			units.AddRange(_unitsToAdd);
			var r = new Rectd(
				center.x - width / 2,
				center.y - height / 2,
				width, height);

			foreach (var unit in units)
			{
				if(!Intersects(unit.CurPos, unit.Radius, r))
				{
					continue;
				}

				result.Add(unit);
			}

			return result;
		}

		/// <summary>
		/// Tests a circle against a rectangle using distances folded into one quadrant: too far on
		/// either axis fails, inside the rectangle's width or height band passes, otherwise the
		/// circle must reach the corner. For a 2 by 2 rectangle and a circle at offset (1.5,1.5)
		/// with radius 0.8, the corner distance squared is 0.5 and 0.64 is larger, so the test
		/// passes.
		/// </summary>
		private bool Intersects(Vector2d circlePos, double circleRadius, Rectd rect)
		{
			var circleDistance = new Vector2d(Math.Abs(circlePos.x - rect.center.x),
				Math.Abs(circlePos.y - rect.center.y));

			if (circleDistance.x > (rect.width / 2 + circleRadius))
			{
				return false;
			}

			if (circleDistance.y > (rect.height / 2 + circleRadius))
			{
				return false;
			}

			if (circleDistance.x <= (rect.width / 2))
			{
				return true;
			}

			if (circleDistance.y <= (rect.height / 2))
			{
				return true;
			}

			var cornerDistanceSq = Math.Pow(circleDistance.x - rect.width / 2, 2) +
			                       Math.Pow(circleDistance.y - rect.height / 2, 2);

			return cornerDistanceSq <= (Math.Pow(circleRadius, 2));
		}

		/// <summary>
		/// A spot is free when every live, idle unit overlapping it is the asking unit itself;
		/// dying and moving units never block. With a null unit id, any such unit blocks.
		/// </summary>
		public bool CanStayInZone(int? unitId, Vector2d point, double radius, double tolerance)
		{
			var unitsInRadius = GetUnitsInCircle(point, radius, tolerance);
			foreach (var unit2 in unitsInRadius)
			{
				if (!unit2.IsAlive() || unit2.IsDying() || unit2.IsMoving())
				{
					continue;
				}

				if (!unitId.HasValue || unit2.Id != unitId.Value)
				{
					return false;
				}
			}

			return true;
		}

		public bool TryGetFreePosAround(int? unitId, Vector2d targetPos, double objectRadius, double findRadius,
			double startAngleDeg, out Vector2d freePos)
		{
			var bestPos = CircularSearch(unitId, targetPos, objectRadius, findRadius, 360, startAngleDeg);
			if (bestPos == null)
			{
				PortableLog.Warning("Can't find pos around " + targetPos);
				freePos = Vector2d.zero;
				return false;
			}

			freePos = (Vector2d) bestPos;
			return true;
		}

		/// <summary>
		/// Produces the angle sequence 0, +s, −s, +2s, −2s and so on, so searches try the centre
		/// direction first and alternate sides as they widen.
		/// </summary>
		static double NextAngle(double curAngle, double stepAngle)
		{
			if (Math.Abs(curAngle) <= float.Epsilon)
			{
				curAngle = curAngle + stepAngle;
			}
			else if (Math.Sign(curAngle) > 0)
			{
				curAngle = -curAngle;
			}
			else
			{
				curAngle = -curAngle;
				curAngle = curAngle + stepAngle;
			}

			return curAngle;
		}

		/// <summary>
		/// Looks up the prepared summon for this summoner, ability and mob. Snails go straight into
		/// the snail list at their fixed start position in the current zone, mirrored across the
		/// 18-wide field for the defender. For example, start (3,1) for a defender in zone 1 gives
		/// (20,0) + (15,−1) = (35,−1). Other mobs need a free spot within the summon radius and
		/// wait in _unitsToAdd until the end of the frame; without a spot the created unit is
		/// discarded and null is returned.
		/// </summary>
		public IBattleUnit SummonMob(int summonerId, BattleObject summonerObject, Vector2d targetPos,
			BattleAbilityData summonAbilityData, SummonInfo summonInfo)
		{
			var summonData = GetSummonData(summonerId, summonAbilityData, summonInfo.MobId);
			if (summonData == null)
			{
				PortableLog.Error("Can't find summonData");
				return null;
			}

			var summonAbility = summonAbilityData.Ability.GetExtension(SummonAbility.Ext);
			var unit = summonData.Object.Unit;
			if (unit.HasCreatureBehavior && unit.CreatureBehavior.Type == CreatureBehavior.Types.Type.SNAIL)
			{
				_summonId++;
				var snailUnit = CreateSnailUnit(summonData.Object, _summonId, summonerObject.Side);
				_snailsList.Add(snailUnit);

				var pos = new Vector2d(unit.CreatureBehavior.StartPosX, unit.CreatureBehavior.StartPosY);
				targetPos = GetLocationOffset(GetZoneNum());
				targetPos += summonerObject.Side != Side.DEFENDER ?
					pos : (new Vector2d(18, 0) - pos);
				
				BattleEvents.SummonMob(summonData, summonerObject, snailUnit, targetPos);

				snailUnit.SetPos(targetPos);
				return snailUnit;
			}
			else
			{
				_summonId++;
				var battleUnit = CreateUnit(summonData.Object, _summonId, summonerObject.Side, false, summonInfo.Healable);
				if (TryGetFreePosAround(null, targetPos, battleUnit.Radius, summonAbility.SummonRadius, 0,
					out var freePos))
				{
					_unitsToAdd.Add(battleUnit);
					BattleEvents.SummonMob(summonData, summonerObject, battleUnit, freePos);
					UnitCountChanged(battleUnit);

					battleUnit.SetPos(freePos);
					return battleUnit;
				}
				else
				{
					PortableLog.Warning("Can't find pos to summon mob");
				}
			}

			return null;
		}

		public IList<BattleAbilityData> GetPlayerAbilities()
		{
			return PlayerBattleObject == null ? null : PlayerBattleObject.AbilitiesData;
		}

		public Vector2d GetPlayerAbilityCooldown(int abilityId)
		{
			return PlayerBattleObject == null ? Vector2d.zero : PlayerBattleObject.GetAbilityCooldown(abilityId);
		}

		public void UsePlayerAbility(int abilityId)
		{
			// Queued at the current time, so Process fires it during the next frame's fight step.
			PlayerAbilityUsages.Add(new AbilityUsage(PlayerId, abilityId, (float) BattleTime));
		}

		public void RefundPlayerAbility(int abilityId)
		{
			// Queued for the defender-side refund object, which fires it only if its time matches
			// a later frame's time within 0.01.
			_refundPlayerAbilityUsages.Add(new AbilityUsage(PlayerId, abilityId, (float) BattleTime));
		}

		/// <summary>
		/// Returns the first summon entry matching summoner, summoning ability and mob source id,
		/// or null.
		/// </summary>
		private Summon GetSummonData(int summonerId, BattleAbilityData summonAbilityData, int sourceId)
		{
			foreach (var summonData in _battleSettings.BattleState.SummonsList)
			{
				if (summonData.SummonerId == summonerId &&
				    summonData.SummonerAbilityId == summonAbilityData.ObjectAbilityId &&
				    summonData.Object.Unit.SourceId == sourceId)
				{
					return summonData;
				}
			}

			return null;
		}

		/// <summary>
		/// The flag is cleared even outside Fight, so requests made during Begin are dropped;
		/// BeginFight re-targets all units anyway. Dead, disabled and teleporting units are
		/// skipped.
		/// </summary>
		private void UpdateUnitsTarget()
		{
			_updateTargets = false;

			if (CurBattleState != BattleState.Fight)
				return;

			foreach (var unit in _allUnitsList)
			{
				if (!unit.IsAlive() || unit.IsDisabled() || unit.IsTeleport())
					continue;

				unit.ProcessToAttackTarget(true);
			}
		}

		/// <summary>
		/// Zone n sits n × 20 along x. For example, zone 2 shifts every start slot and the field by
		/// 40, so the field runs from x 40 to 58.
		/// </summary>
		public void CopyLocationRules(int zoneNum)
		{
			var offset = GetLocationOffset(zoneNum);
			_attackerLocationRules = GetAdjustedLocationRules(_battleSettings.AttackerLocationRules, offset);
			_defenderLocationRules = GetAdjustedLocationRules(_battleSettings.DefenderLocationRules, offset);

			_field = new Rectd(offset.x, -5, 18, 10);
		}

		public Vector2d GetLocationOffset(int zoneNum)
		{
			return new Vector2d(zoneNum * 20, 0);
		}

		/// <summary>
		/// Copies every role list before shifting it, because GetUnitBeginBattlePos removes slots
		/// as they are used and the settings' own lists must stay whole for later zones.
		/// </summary>
		private Dictionary<WeaponRole, List<Vector2d>> GetAdjustedLocationRules(
			Dictionary<WeaponRole, List<Vector2d>> defaultRules, Vector2d offset)
		{
			var res = new Dictionary<WeaponRole, List<Vector2d>>();
			foreach (var rule in defaultRules)
			{
				res.Add(rule.Key, new List<Vector2d>(rule.Value));
			}

			foreach (var rule in res.Values)
			{
				for (var i = 0; i < rule.Count; i++)
				{
					rule[i] += offset;
				}
			}

			return res;
		}

		/// <summary>
		/// True only if the roster has a group for the side's next wave number.
		/// </summary>
		public bool HasNextWave(Side side)
		{
			var waveNum = side == Side.ATTACKER ? _attackerWaveNum : _defenderWaveNum;
			return HasInitialUnits(side, waveNum + 1);
		}

		public void SetNextWave(Side side)
		{
			if (side == Side.ATTACKER)
			{
				_attackerWaveNum++;
			}
			else
			{
				_defenderWaveNum++;
			}
		}

		public void SpawnTroop(Side spawnTroopSide)
		{
			var spawnTroopSides = new List<Side>();
			spawnTroopSides.Add(spawnTroopSide);
			SpawnTroop(spawnTroopSides);
		}

		/// <summary>
		/// Positions are computed for the zone given by the current wave counters, so SetNextWave
		/// has to be called before spawning.
		/// </summary>
		public void SpawnTroop(List<Side> spawnTroopSides)
		{
			StopAllMovements();

			var zoneNum = GetZoneNum();
			CopyLocationRules(zoneNum);

			foreach (var spawnTroopSide in spawnTroopSides)
			{
				if (BattleType == BattleType.CLAN_BATTLE_TYPE)
				{
					if (_uniqueAbilitiesUsages.ContainsKey(spawnTroopSide))
					{
						_uniqueAbilitiesUsages.Remove(spawnTroopSide);
					}
				}

				var waveNum = spawnTroopSide == Side.ATTACKER ? _attackerWaveNum : _defenderWaveNum;
				CreateInitialUnits(spawnTroopSide, waveNum);
			}

			PlayDeathAnimations();
		}

		/// <summary>
		/// The zone is the defender's wave number minus the attacker's. For example, attacker wave
		/// 0 and defender wave 2 gives zone 2.
		/// </summary>
		public int GetZoneNum()
		{
			return _defenderWaveNum - _attackerWaveNum;
		}

		/// <summary>
		/// Living units that are moving go idle, and any running teleport effects are aborted, so
		/// no unit is left in transit when waves or zones change.
		/// </summary>
		private void StopAllMovements()
		{
			foreach (var unit in _allUnitsList)
			{
				if (!unit.IsAlive())
				{
					continue;
				}

				if (unit.IsMoving())
				{
					unit.SetCurState(BattleObjectState.Idle);
				}

				var abilities = unit.GetEffectAbilitiesByType(Ability.Types.Type.TELEPORT);
				foreach (var ab in abilities)
				{
					ab.BattleAbility.Abort();
				}
			}
		}

		public void PrepareZoneToChange(Side side)
		{
			var sides = new List<Side>();
			sides.Add(side);
			PrepareZoneToChange(sides);
		}

		/// <summary>
		/// Clears the field before a zone change: snails and live summoned units die at once.
		/// Initial units that are dead or dying go to the loser strategy when their side is the one
		/// spawning a troop, and to the winner strategy otherwise. Player abilities stop and all
		/// projectiles are dropped.
		/// </summary>
		public void PrepareZoneToChange(List<Side> spawnTroopSides)
		{
			for (var i = _snailsList.Count - 1; i >= 0; i--)
			{
				_snailsList[i].SuddenDeath(true);
			}

			foreach (var unit in new List<BattleUnit>(_allUnitsList))
			{
				if (!unit.IsDead() && !unit.IsDying() && !unit.Initial)
				{
					unit.SuddenDeath(
						source: null, abilityData: null,
						immediate: true);
				}
				if (unit.IsDead() || unit.IsDying())
				{
					if (unit.Initial)
					{
						if (spawnTroopSides.Contains(unit.Side))
						{
							_loserDeadUnitMovement.AddUnit(unit);
						}
						else
						{
							_winnerDeadUnitMovement.AddUnit(unit);
						}
					}
				}
			}

			if (PlayerBattleObject != null)
			{
				PlayerBattleObject.StopAbilitiesOnZoneChange();
			}

			if (DefenderPlayerBattleObject != null)
			{
				DefenderPlayerBattleObject.StopAbilitiesOnZoneChange();
			}

			_projectiles.Clear();
			_projectilesToAdd.Clear();
		}

		/// <summary>
		/// Resets the Begin-state flags so the fight waits again for units to settle and the camera
		/// to arrive.
		/// </summary>
		public void ChangeZoneBattleBegin(int zoneNum, Side side)
		{
			_unitsReady = false;
			_deadUnitsProcessed = false;

			_fightStartTime = Double.PositiveInfinity;

			CurBattleState = BattleState.Begin;

			BattleEvents.ChangeZone(zoneNum, side);
		}

		/// <summary>
		/// Living initial units of the given side lose their DISABLE effects and walk to fresh
		/// slots from the current location rules, so CopyLocationRules for the zone must have run
		/// first. Both player objects move to the zone's centre x (offset + 9).
		/// </summary>
		public void MoveToZone(int zoneNum, Side side)
		{
			foreach (var unit in new List<BattleUnit>(_allUnitsList))
			{
				if (!unit.IsDead() && !unit.IsDying())
				{
					if (unit.Initial && unit.Side == side)
					{
						var disables = unit.GetEffectAbilitiesByType(Ability.Types.Type.DISABLE);
						foreach (var disable in disables)
						{
							unit.StopEffectAbility(disable);
						}

						var pos = GetUnitBeginBattlePos(side, unit.Role);
						unit.MoveTo(pos);
					}
				}
			}

			var playerPos = new Vector2d(GetLocationOffset(zoneNum).x + 9, 0);

			if (PlayerBattleObject != null)
			{
				PlayerBattleObject.SetPos(playerPos);
			}

			if (DefenderPlayerBattleObject != null)
			{
				DefenderPlayerBattleObject.SetPos(playerPos);
				DefenderPlayerBattleObject.SetWave(_defenderWaveNum);

			}

			_cameraReadyTime = BattleTime + _cameraMovePeriod;
		}

		public List<BattleUnit> GetAttackerUnits()
		{
			return _attackerUnitsList;
		}

		public List<BattleUnit> GetDefenderUnits()
		{
			return _defenderUnitsList;
		}

		/// <summary>
		/// Both player objects get the same ability and drop lists; the defender one is the refund
		/// object, which only replays refunded usages.
		/// </summary>
		private void CreatePlayerObjects(IList<ObjectAbility> abilities,
			IList<AbilityDropSettings> abilityDropSettings)
		{
			PlayerBattleObject = CreatePlayerObject(PlayerId,  PlayerSummonerId,
				abilities, abilityDropSettings, Side.ATTACKER);

			DefenderPlayerBattleObject = CreatePlayerObject(RefundPlayerId, PlayerSummonerId, 
				abilities, abilityDropSettings, Side.DEFENDER);
			DefenderPlayerBattleObject.SetRefund();
		}

		private bool HasInitialUnits(Side side, int waveNum)
		{
			return _initialUnits[side].ContainsKey(waveNum);
		}

		/// <summary>
		/// Spawns one wave of a side. The player entry (id 0) is not a unit and only supplies
		/// abilities for the player objects, which are created once, on the first wave that spawns.
		/// A unit rejected by the battle mode is built but neither placed nor counted in power.
		/// </summary>
		private void CreateInitialUnits(Side side, int waveNum)
		{
			if(!HasInitialUnits(side, waveNum))
			{
				return;
			}

			Sh.ServerInteraction.BattleObject playerObject = null;
			foreach (var obj in _initialUnits[side][waveNum])
			{
				if (obj.Id == PlayerId)
				{
					playerObject = obj;
					continue;
				}

				if (obj.HasUnit)
				{
					var unit = obj.Unit;

					var battleUnit = CreateUnit(obj, obj.Id, obj.Side, true, true);
					var isAttacker = obj.Side == Side.ATTACKER;
					if (!_battleMode.ShouldProcessUnit(battleUnit))
					{
						continue;
					}

					if (isAttacker)
					{
						_attackersPower += new BattleObjectPowerCalculator(obj, DataProvider).Calculate();
					}
					else
					{
						_defendersPower += new BattleObjectPowerCalculator(obj, DataProvider).Calculate();
					}

					var unitsList = !isAttacker ? _defenderUnitsList : _attackerUnitsList;
					unitsList.Add(battleUnit);
					_allUnitsList.Add(battleUnit);

					// A battle counts as PvE when both attacker and defender ids are 0. In PvE,
					// attacker units take the defender's slots and defender units take the
					// attacker's; in other battles each side keeps its own.
					var isPVE = _battleSettings.BattleState.Attacker.Id == 0 &&
					            _battleSettings.BattleState.Defender.Id == 0;
					var inverse = isPVE == isAttacker;

					var isBoss = unit.HasCreatureBehavior &&
					             unit.CreatureBehavior.Type == CreatureBehavior.Types.Type.BOSS;

					// Bosses keep their configured start point shifted to the current zone,
					// ignoring the role slots; other units consume a slot for their weapon role.
					var stdPos = isBoss
						? new Vector2d(unit.CreatureBehavior.StartPosX +
							GetLocationOffset(GetZoneNum()).x, unit.CreatureBehavior.StartPosY)
						: GetUnitBeginBattlePos(inverse ? Side.DEFENDER : Side.ATTACKER,
							battleUnit.Role);

					// Units appear offset from their slot, pushed one way or the other depending
					// on their slot side, and walk into it, which produces the entry movement
					// during Begin.
					var startPos = stdPos + (inverse ? _battleSettings.StartOffset : -_battleSettings.StartOffset);

					BattleEvents.UnitCreate(battleUnit, obj, startPos);
					battleUnit.SetPos(startPos);
					battleUnit.MoveTo(stdPos);
				}
				else if (obj.HasDefence)
				{
					var defence = CreateDefenceObject(obj, obj.Id, obj.Side);
					_defenceObjectsList.Add(defence);
				}
			}

			if (PlayerBattleObject == null)
			{
				if (playerObject != null)
				{
					CreatePlayerObjects(playerObject.AbilitiesList, playerObject.AbilitiesDropSettingsList);
				}
				else
				{
					CreatePlayerObjects(new List<ObjectAbility>(), new List<AbilityDropSettings>());
				}
			}
		}

		/// <summary>
		/// Builds a defence object with abilities filtered by the disabled list; its position is
		/// set only when its defence type defines one.
		/// </summary>
		private BattleDefenceObject CreateDefenceObject(Sh.ServerInteraction.BattleObject objectData, int battleId, Side side)
		{
			var battleDefence = new BattleDefenceObject(this);
			var defence = objectData.Defence;
			battleDefence.Init(battleId, defence.Id, objectData.SummonerId,
				side, FetchValidAbilities(objectData.AbilitiesList),
				side != Side.ATTACKER ? _defenderWaveNum : _attackerWaveNum);
			var defType = DataProvider.Defence.GetTypeForSubtype(objectData.Defence.Id);
			if (defType != null && defType.HasPosition)
			{
				battleDefence.SetPos(new Vector2d(defType.Position.X, defType.Position.Y));
			}
			return battleDefence;
		}

		private BattlePlayerObject CreatePlayerObject(int battleId, int summonerId, 
			IList<ObjectAbility> abilities, IList<AbilityDropSettings> abilityDropSettings, Side side)
		{
			var playerObject = new BattlePlayerObject(this);
			playerObject.Init(battleId, PlayerId, summonerId, side, FetchValidAbilities(abilities),
				side != Side.ATTACKER ? _defenderWaveNum : _attackerWaveNum);
			playerObject.SetAbilitiesDropSettings(abilityDropSettings);
			playerObject.SetPos(new Vector2d(9, 0));
			return playerObject;
		}

		/// <summary>
		/// Builds a unit with the weapon role of its default-action weapon, health from its stats
		/// times the max-health modifier, and a move component unless its creature behavior forbids
		/// moving.
		/// </summary>
		private BattleUnit CreateUnit(Sh.ServerInteraction.BattleObject objectData, int battleId,
			Side side, bool initial, bool healable)
		{
			var battleUnit = new BattleUnit(this);
			var unitData = objectData.Unit;
			var weapon = GetCurrentWeapon(unitData, DataProvider.AbilityData);
			var weaponRole = WeaponRole.UNKNOWN_ROLE;
			if (weapon != null)
			{
				weaponRole = DataProvider.EquipmentData.GetEquipmentTier(weapon.TierId).WeaponRole;
			}

			var hasMoveComponent = !unitData.HasCreatureBehavior || unitData.CreatureBehavior.CanMove;
			battleUnit.SetCurTime(BattleTime);
			var waveNum = side != Side.ATTACKER ? _defenderWaveNum : _attackerWaveNum;

			var stats = UnitStats.CreateFromBattleUnit(unitData, DataProvider.StatData, DataProvider.GemstonesData);
			// For example, a base health of 1000 with a multiplier of 0.5 gives 500.
			var health = (int) Math.Round(stats.GetBaseWithModifiers(UnitStat.HEALTH).ExactInt() * _maxHealthMultiplier);
			
			var battleUnitStats = new List<UnitStatValue>(unitData.BattleStatsList);
			var healthStat = battleUnitStats.FirstOrDefault(s => s.Type == UnitStat.HEALTH);
			// A battle-state health above the new maximum is capped. For example, 800 becomes 500;
			// a lower value such as 300 stays.
			if (healthStat != null && healthStat.Value > health)
			{
				var index = battleUnitStats.IndexOf(healthStat);
				battleUnitStats[index] = new UnitStatValue(UnitStat.HEALTH, health);
			}

			var objectAbilities = FetchValidAbilities(objectData.AbilitiesList);
			battleUnit.Init(battleId, unitData.SourceId, objectData.SummonerId, side,
				objectAbilities,
				waveNum, weaponRole, health, battleUnitStats, unitData.DamageModifiersList, hasMoveComponent,
				initial, healable);
			
			return battleUnit;
		}

		private SnailUnit CreateSnailUnit(Sh.ServerInteraction.BattleObject objectData, int battleId,
			Side side)
		{
			var battleUnit = new SnailUnit(this);

			battleUnit.SetCurTime(BattleTime);
			var waveNum = side != Side.ATTACKER ? _defenderWaveNum : _attackerWaveNum;
			var unitData = objectData.Unit;
			var battleUnitStats = new List<UnitStatValue>(unitData.BattleStatsList);

			var objectAbilities = FetchValidAbilities(objectData.AbilitiesList);
			battleUnit.Init(battleId, unitData.SourceId, objectData.SummonerId, side,
				objectAbilities,
				waveNum, battleUnitStats);

			return battleUnit;
		}

		/// <summary>
		/// Drops abilities whose id is disabled. For the rest, disabled sub-abilities are filtered
		/// out, and the filtered list is written into the ability object's non-public subAbilities_
		/// field through reflection. That changes the object passed in, not a copy, so anything
		/// else holding the same ability sees the reduced list.
		/// </summary>
		private IEnumerable<ObjectAbility> FetchValidAbilities(
			IEnumerable<ObjectAbility> abilities)
		{
			var validAbilities = new List<ObjectAbility>();
			foreach (var ability in abilities)
			{
				if (_disabledAbilities.Contains(ability.Ability.AbilityId))
				{
					continue;
				}

				var validSubAbilities = ability.Ability.SubAbilitiesList
					.Where(a => !_disabledAbilities.Contains(a.AbilityId)).ToList();
				if (validSubAbilities.Count != ability.Ability.SubAbilitiesList.Count)
				{
					ability.Ability.GetType().GetField("subAbilities_",
						BindingFlags.Instance | BindingFlags.NonPublic)
						.SetValue(ability.Ability,
						new System.Collections.ObjectModel.ReadOnlyCollection<AbilityEntry>(validSubAbilities));
				}
				
				validAbilities.Add(ability);
			}

			return validAbilities;
		}

		/// <summary>
		/// Finds equipment with a DEFAULT_ACTION ability parameter. The break only leaves the
		/// parameter loop, so later matches overwrite earlier ones, and a matching slot overrides
		/// any matching default item. Returns null when nothing matches.
		/// </summary>
		public static EquipmentEntry GetCurrentWeapon(Sh.ServerInteraction.BattleUnit unitData,
			IDataHelperAbility dataHelperAbility)
		{
			EquipmentEntry result = null;
			foreach (var eq in unitData.DefaultItemsList)
			{
				foreach (var param in eq.ParametersList)
				{
					if (param.Type == ParameterEntry.Types.Type.ABILITY_PARAMETER)
					{
						var castedParameter = param.GetExtension(AbilityParameterEntry.Ext);
						var abilityConfig = dataHelperAbility.GetAbilityByEntry(castedParameter.AbilityEntry);
						if (abilityConfig.Type == Ability.Types.Type.DEFAULT_ACTION)
						{
							result = eq;
							break;
						}
					}
				}
			}

			foreach (var slot in unitData.SlotsList)
			{
				var eq = slot.Equipment;
				foreach (var param in eq.ParametersList)
				{
					if (param.Type == ParameterEntry.Types.Type.ABILITY_PARAMETER)
					{
						var castedParameter = param.GetExtension(AbilityParameterEntry.Ext);
						var abilityConfig = dataHelperAbility.GetAbilityByEntry(castedParameter.AbilityEntry);
						if (abilityConfig.Type == Ability.Types.Type.DEFAULT_ACTION)
						{
							result = eq;
							break;
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Takes the first remaining slot for the role and removes that position from all three
		/// role lists, so no later unit of either role gets the same spot. The role key must exist
		/// and its list must not be empty, or the lookup throws.
		/// </summary>
		public Vector2d GetUnitBeginBattlePos(Side side, WeaponRole role)
		{
			var locationRules = side == Side.ATTACKER
				? _attackerLocationRules
				: _defenderLocationRules;

			var battlePos = locationRules[role][0];
			locationRules[WeaponRole.MELEE_ROLE].Remove(battlePos);
			locationRules[WeaponRole.MIDDLE_ROLE].Remove(battlePos);
			locationRules[WeaponRole.RANGE_ROLE].Remove(battlePos);
			return battlePos;
		}

		/// <summary>
		/// The only way to build a calculator: the state is prepared through BattleHelper, then
		/// Init runs; pre-recorded player usages, when given, replace the empty list.
		/// </summary>
		public static BattleCalculator InitBattleCalculator(BattleInitialState battleState,
			IBattleDataProvider dataProvider, IList<AbilityUsage> playerAbilityUsages = null)
		{
			var preparedState = BattleHelper.PrepareInitialState(battleState, dataProvider);
			var bc = new BattleCalculator();
			bc.Init(new BattleSettings {BattleState = preparedState}, dataProvider);
			if (playerAbilityUsages != null)
			{
				bc.SetPlayerAbilityUsages(playerAbilityUsages);
			}

			return bc;
		}

		/// <summary>
		/// Meant for a finished battle: the event log is turned into turns, the final health of
		/// each reported unit is flattened into a list tagged by side, and statistics and both
		/// power totals are added.
		/// </summary>
		public ClientBattleResult GetBattleResult()
		{
			var result = BattleEvents.GenerateObjectTurns(out var battleDone);
			var healths = new List<UnitHealth>();
			foreach (var hp in battleDone.AttackerResultHealths)
			{
				healths.Add(new UnitHealth(hp.Key, Side.ATTACKER, hp.Value.Value));
			}
			foreach (var hp in battleDone.DefenderResultHealths)
			{
				healths.Add(new UnitHealth(hp.Key, Side.DEFENDER, hp.Value.Value));
			}

			var statistic = BattleStatistics.Calculate(_battleSettings.BattleState, DataProvider, result);
			return new ClientBattleResult(battleDone.Result, result,
				_attackersPower, _defendersPower, statistic, healths);
		}

		public List<BattleUnit> GetUnitsToAddList()
		{
			return _unitsToAdd;
		}

		public List<BattleUnit> GetActiveBattleUnitList()
		{
			return _allUnitsList;
		}

		public int GetAttackersPower()
		{
			return _attackersPower;
		}

		public int GetDefendersPower()
		{
			return _defendersPower;
		}

		/// <summary>
		/// Only abilities with a unique group are recorded, each at most once per side.
		/// </summary>
		public void RegisterUniqueAbilityUsage(BattleObject curObject, BattleAbilityData abilityData)
		{
			if (!abilityData.Ability.HasUniqueGroupId) return;
			if (!_uniqueAbilitiesUsages.ContainsKey(curObject.Side))
			{
				_uniqueAbilitiesUsages.Add(curObject.Side, new List<BattleAbilityData>());
			}

			if (!_uniqueAbilitiesUsages[curObject.Side].Contains(abilityData))
			{
				_uniqueAbilitiesUsages[curObject.Side].Add(abilityData);
			}
		}

		/// <summary>
		/// An ability is allowed if it was already used by this side, or if no other ability of its
		/// unique group was. The first match in the recorded list decides.
		/// </summary>
		public bool CanUseUniqueAbility(BattleObject curObject, BattleAbilityData abilityData)
		{
			if (!_uniqueAbilitiesUsages.ContainsKey(curObject.Side))
			{
				return true;
			}

			var uniqueAbilities = _uniqueAbilitiesUsages[curObject.Side];
			foreach (var spentAbility in uniqueAbilities)
			{
				if (spentAbility == abilityData)
				{
					return true;
				}
				
				if (spentAbility.Ability.UniqueGroupId == abilityData.Ability.UniqueGroupId)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Neutral factor 1 when no consecutive-wins debuff is configured.
		/// </summary>
		public double GetDebuffMultiplier(Side unitSide, bool heal)
		{
			if (_debuffProvider == null)
			{
				return 1;
			}
			return _debuffProvider.GetDebuffMultiplier(unitSide, heal);
		}
		
		public double GetGlobalDamageMultiplier(DamageType type)
		{
			return _globalDamageMultiplier[type];
		}
		
		public double GetHealMultiplier(Side side)
		{
			return _healMultiplier[side];
		}
		
		public double GetAbilityCooldownMultiplier(Side side)
		{
			return _abilityCooldownMultiplier[side];
		}

		/// <summary>
		/// Clears each unit's resurrector once it reports it should be invalidated; Process calls
		/// this every frame.
		/// </summary>
		public void TryDropResurrectors()
		{
			foreach (var unit in _allUnitsList)
			{
				if (unit.Resurrector != null && unit.Resurrector.ShouldInvalidateResurrector())
				{
					unit.Resurrector = null;
				}
			}
		}
	}
}
