/*
 * Runs one battle presentation. RestartWithData clears any earlier state and builds the battle
 * objects, the UI screen, a timer and a displayer. It then attaches a BattleUpdater component that
 * calls OnFixedUpdate and OnUpdate every frame. When the data already carries a calculated result,
 * the displayer shows it; otherwise a BattleCalculator is created and the battle is calculated
 * while it is shown. Once the displayer reports completion, OnUpdate replaces it with a finalizer
 * built from it, so at most one of the two is driven at a time.
 */
using Sh.Battle.DisplayController;
using Sh.Battle.View;
using Sh.Battle.Visualizers;
using Sh.ServerInteraction;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Screens;
using Sh.Utils;
using UnityEngine;
using Log = Sh.Utils.Log;

namespace Sh.Battle
{
	public class BattleController
	{
		private readonly BattleScene _scene;
		private readonly BattleObjects _objects = new BattleObjects();
		private readonly IMutableScreenManager _screenManager;
		private readonly ResourcesCollection _travelPrice;

		private BattleUpdater _updater;
		private BattleData _data;
		private GameObject _effectsHolder;
		private BattleObject.Types.Side _friendlySide;
		private BattleDisplayer _displayer;
		private BattleFinalizer _finalizer;
		
		public BattleController(BattleScene scene, IMutableScreenManager screenManager, ResourcesCollection travelPrice)
		{
			_scene = scene;
			_screenManager = screenManager;
			_travelPrice = travelPrice;
		}

		public BattleScreen UI { get; private set; }

		public BattleUiEffectsPool BattleUiEffectsPool { get; private set; }

		public void Play(BattleData data)
		{
			RestartWithData(data);
		}

		private void RestartWithData(BattleData battleData)
		{
			// Clear runs first so the scene, objects, effects and updater from an earlier run are
			// gone before new ones are made.
			Clear();

			_data = battleData;
			_friendlySide = GetFriendlySideFromState(_data.InitialState);
			_effectsHolder = new GameObject("effects");
			// The effects holder must exist before Init here, because GetEffectsParent reads its
			// transform.
			_objects.Init(_data.InitialState.ObjectsList, _scene, GetEffectsParent());

			BattleUiEffectsPool = new BattleUiEffectsPool();
			BattleUiEffectsPool.Init();

			UI = _screenManager.ShowScreen<BattleScreen>();
			BattleTimer timer = new BattleTimer(DataHelper.BattleData.GetBattleTimeout(_data.InitialState));
			// Attacker changes reach the scene only for a precalculated result; a battle
			// calculated live passes null.
			_scene.Init(_data.InitialState, timer, _data.HasCalculatedBattleResult() ? _data.BattleResult.AttackerChanges : null);
			
			int maxWaveNum;
			VisualizersFactory visualizersFactory = new VisualizersFactory(this, _data.InitialState.ObjectsList, battleData.InitialState.SummonsList);
			// The wave count comes from the initial objects for a stored result and from the
			// calculator for a live battle. Only the live case gives the UI the calculator and the
			// server-command flag.
			if (_data.HasCalculatedBattleResult())
			{
				_displayer = new AlreadyCalculatedBattleDisplayer(visualizersFactory, timer, _data.BattleResult);
				maxWaveNum = BattleEmulation.BattleHelper.GetLastWaveNum(_data.InitialState.ObjectsList);
			}
			else
			{
				BattleEmulation.BattleCalculator calculator = BattleEmulation.BattleCalculator.InitBattleCalculator(battleData.InitialState, DataHelper.BattleDataProvider);
				_displayer = new RealtimeCalculatingBattleDisplayer(visualizersFactory, timer, calculator);
				maxWaveNum = calculator.LastWaveNum;
				
				UI.InitBattleData(calculator, _data.ShouldSendCommandsToServer());
			}
			UI.Init(_data, maxWaveNum, _friendlySide == BattleObject.Types.Side.ATTACKER, timer);
			
			if (_data.IsReplay && _data.InitialState.BattleType == Settings.BattleType.CRUSADE_BATTLE_TYPE)
			{
				UI.SetCustomReturnHandler(Main.Instance.Session.CrusadeManager.ReturnFromReplay, Localization.Get("LID.ClanWar.BattleEnd.Back"));
			}
			
			// The updater is attached last, so no frame callback can arrive before the displayer
			// and UI are ready.
			_updater = _scene.RootObject.AddComponent<BattleUpdater>();
			_updater.Init(OnFixedUpdate, OnUpdate);
		}

		/// <summary>
		/// Unlike Clear, Abort stops the units but leaves the scene, objects, effects holder and
		/// effects pool in place. It drops the displayer and finalizer and detaches the updater.
		/// </summary>
		public void Abort()
		{
			_objects.StopUnits();
			
			_displayer = null;
			if (_finalizer != null)
			{
				_finalizer.Dispose();
			}
			_finalizer = null;
			
			Object.Destroy(_updater);
			_updater = null;
		}

		public void Dispose()
		{
			Clear();
		}

		private void Clear()
		{
			_scene.Clear();

			Object.Destroy(_updater);
			_updater = null;

			Object.Destroy(_effectsHolder);
			_effectsHolder = null;

			_objects.Clear();

			if (BattleUiEffectsPool != null)
			{
				BattleUiEffectsPool.Clear();
				BattleUiEffectsPool = null;
			}

			_displayer = null;
			if (_finalizer != null)
			{
				_finalizer.Dispose();
			}
			_finalizer = null;
		}

		public void AddUnit(BattleUnit unit)
		{
			_objects.AddUnit(unit);
			UI.AddUnit(unit);
		}

		/// <summary>
		/// Only the displayer gets fixed updates; the finalizer is driven by frame updates alone.
		/// </summary>
		private void OnFixedUpdate(float deltaTime)
		{
			if (_displayer != null)
			{
				_displayer.FixedUpdate(deltaTime);
			}
		}

		private void OnUpdate(float deltaTime)
		{
			if (_displayer != null)
			{
				_displayer.Update(deltaTime);
				if (_displayer.IsComplete())
				{
					_finalizer = _displayer.CreateBattleFinalizer();
					
					// Replay is passed into the finalizer's context so the finalizer can restart
					// the battle through this controller.
					BattleFinalizer.Context context = new BattleFinalizer.Context(_data, _scene, _screenManager, _objects,
						_friendlySide, Replay, _travelPrice);
					_finalizer.OnEnter(context);
					
					_displayer = null;
				}
			}
			else
			{
				if (_finalizer != null)
				{
					_finalizer.Update(deltaTime);
				}
			}
		}

		public IVisualizedBattleObject GetObjectById(int id)
		{
			return _objects.GetObjectById(id);
		}

		public Transform GetEffectsParent()
		{
			return _effectsHolder.transform;
		}

		public BattleObject.Types.Side GetFriendlySide()
		{
			return _friendlySide;
		}

		public BattleUnit GetUnitById(int id)
		{
			return _objects.GetUnitById(id);
		}

		private void Replay()
		{
			// A replay needs a finalizer with a result; without one, the error is logged and the
			// current state is kept.
			if (_finalizer == null || _finalizer.Result == null)
			{
				Log.Logger.Error("BattleController.RestartCurrentBattle no finish result");
				return;
			}
			RestartWithData(BattleData.CreateForReplayAfterBattle((_finalizer.Result)));
		}

		/// <summary>
		/// During the main tutorial the player is always the attacker. Otherwise the side whose id
		/// matches the player is chosen, falling back to attacker when neither matches.
		/// </summary>
		private static BattleObject.Types.Side GetFriendlySideFromState(BattleInitialState initialState)
		{
			if (Main.Instance.Session.Tutorial.IsUnderMainTutorial(-1))
			{
				return BattleObject.Types.Side.ATTACKER;
			}
			if (initialState.Attacker.Id == Game.Id)
			{
				return BattleObject.Types.Side.ATTACKER;
			}
			if (initialState.Defender.Id == Game.Id)
			{
				return BattleObject.Types.Side.DEFENDER;
			}
			return BattleObject.Types.Side.ATTACKER;
		}

		public BattleData GetData()
		{
			return _data;
		}

		public void ChangeZone(int zoneNum)
		{
			UI.ChangeZone(zoneNum);
			_objects.ChangeZone(zoneNum);
		}
	}
}
