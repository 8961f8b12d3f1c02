/*
 * Holds the location states used while viewing another player's location. A shared base turns
 * nearly every input and lifecycle hook into a no-op. The concrete states differ in the screen
 * they show and in how they handle clicks and attacks. VisitStateMain's factory methods choose the
 * state: a plain visit shows VisitScreen, and a scout shows ScoutScreen wired to attack and
 * change-opponent callbacks. A revenge reuses the scout flow but first checks the revenge time
 * window. Init must run before OnEnter, because OnEnter uses ScreenManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Animals;
using Sh.Battle;
using Sh.Location;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;
using static Sh.Settings.Room;
using Sh.Tutorial;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Screens;
using Sh.Units;
using Sh.Utils;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;
using Animal = Sh.Animals.Animal;

namespace Sh.LocationState
{
	public abstract class VisitStateBase : ILocationState
	{
		protected VisitStateBase()
		{
		}

		public bool SwitchToMainStateDefaultOnApplicationPause
		{
			get { return false; }
		}

		protected IMutableScreenManager ScreenManager { get; private set; }

		public TutorialGameStateId TutorialStateId
		{
			get { return TutorialGameStateId.TUTORIAL_GAME_STATE_DEFAULT; }
		}

		public bool ContainsContextButtons()
		{
			return false;
		}

		public void DisableContextButtons()
		{
		}

		public virtual bool DefaultCameraZoomEnabled
		{
			get { return true; }
		}

		public virtual bool DefaultCameraMoveEnabled
		{
			get { return true; }
		}

		public bool RewardAnimationEnabled
		{
			get { return false; }
		}

		public bool DragAllowed
		{
			get { return true; }
		}

		/// <summary>
		/// Stores the screen manager that subclasses use in OnEnter and OnExit; ScreenManager is
		/// null until this runs.
		/// </summary>
		public void Init(IMutableScreenManager screenManager)
		{
			ScreenManager = screenManager;
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnExit()
		{
		}

		public void OnLocationDestroy()
		{
		}

		public void Update()
		{
		}

		public void OnStartPress(Vector2 screenPosition, int touchId)
		{
		}

		public void OnEndPress(Vector2 screenPosition, int touchId)
		{
		}

		public virtual void OnLocationClick(Vector2 screenPosition)
		{
		}

		public void OnLocationDoubleClick(Vector2 screenPosition)
		{
		}

		public void StartDrag(Vector3 position, Vector2 screenPosition, int touchId)
		{
		}

		public void ContinueDrag(Vector3 position, Vector2 screenPosition, int touchId)
		{
		}

		public void EndDrag(Vector3 worldPosition, Vector2 screenPosition, int touchId)
		{
		}

		public void CancelDrag(Vector3 position, Vector2 screenPosition, int touchId)
		{
		}

		public void OnConstructionComplete(RoomBase room, RoomEntry.Types.BuildType buildType, bool stacked)
		{
		}

		public virtual void OnStacked(List<RoomBase> stackedRooms, RoomBase finalRoom)
		{
		}

		public abstract bool TryForceExitOnShowWindow();
	}

	public abstract class VisitStateMain : VisitStateBase
	{
		protected VisitStateMain()
		{
		}

		public static VisitStateMain CreateForVisit()
		{
			return new VisitStateSimple();
		}

		public static VisitStateMain CreateForScout(ScoutPlayerResponse scoutInfo)
		{
			return new VisitStateScout(scoutInfo);
		}

		public static VisitStateMain CreateForRevenge(ScoutPlayerResponse scoutInfo)
		{
			return new VisitStateRevenge(scoutInfo);
		}

		/// <summary>
		/// A unit under the point opens its info dialog and ends handling, and a unit blocked for
		/// input drops the click entirely. Otherwise an animal under the point is selected. The
		/// trophy-room and customize-object checks still run on the same click, so one click can
		/// trigger several of them.
		/// </summary>
		public override void OnLocationClick(Vector2 screenPosition)
		{
			Unit unit = Game.Instance.Location.Units.SelectionHelper.FindCycled(screenPosition);
			if (unit != null)
			{
				if (!Game.Instance.TouchHandler.IsInputAllowed(unit.gameObject))
				{
					return;
				}

				if (unit.IsChild())
				{
					Main.Instance.GuiManager.ShowDialog<ChildInfoDialog>().Init(unit);
				}
				else
				{
					Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>().InitOnlyView(unit, false);
				}

				return;
			}

			// Only the first animal whose area contains the point is selected, even when several
			// overlap.
			Animal clickedAnimal = Game.Instance.Location.Animals.GetAll().FirstOrDefault(animal =>
			{
				return animal.ContainsPoint(screenPosition);
			});
			if (clickedAnimal != null)
			{
				clickedAnimal.Select();
			}

			RoomBase room = Game.Instance.Location.Rooms.GetInScreenPosition(screenPosition);
			if (room != null && room.Room.Type == Types.Type.TROPHY_ROOM)
			{
				ProfileDialog profileDialog = Main.Instance.GuiManager.ShowDialog<ProfileDialog>();
				// Opens the location owner's profile; the callback passed last scrolls it to the
				// trophies section.
				profileDialog.Init(Game.Instance.Location.Owner.Id, null, () =>
				{
					profileDialog.ScrollToTrophies();
				});
			}


			ISelectable selectable = Game.Instance.Location.Selectables.GetInScreenPosition(screenPosition);
			if (selectable is CustomizeCastleInteractiveObject)
			{
				selectable.Select();
			}
		}
	}

	/// <summary>
	/// Revenge version of the scout state. The attack goes through a revenge command keyed by the
	/// start time of the original battle, and changing opponent does nothing.
	/// </summary>
	public class VisitStateRevenge : VisitStateScout
	{
		private readonly int _revengedBattleStartTime;

		public VisitStateRevenge(ScoutPlayerResponse scoutInfo) : base(scoutInfo)
		{
			_revengedBattleStartTime = scoutInfo.RevengedBattleStartTime;
		}

		protected override void OnAttackButtonClicked()
		{
			// The attack proceeds only while fewer than RevengeTtlSeconds have passed since the
			// revenged battle began. With start 1000 and a TTL of 3600, server time 4000 gives
			// 3000 and passes; at 4600 the message is shown instead.
			bool opponentExists = GameTime.ServerTime - _revengedBattleStartTime <
			                      DataHelper.Pvp.GetPvpSettings().RevengeTtlSeconds;

			if (!opponentExists)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.AttackLog.Revenge.Not.Exists"));
				return;
			}

			BattleCommands.SendAttackRevenge(_revengedBattleStartTime, Game.Instance.Location.Owner.Id,
				OnTravelPointResponse, OnError);
		}

		protected override void OnChangeOpponentButtonClicked()
		{
		}
	}

	/// <summary>
	/// Scout view of a PvP opponent. It resolves the travel-map point and the attack price from the
	/// scout response. _requestSent refuses forced exits while an attack request is pending.
	/// </summary>
	public class VisitStateScout : VisitStateMain
	{
		private ScoutScreen _screen;

		private readonly TravelMapResponse.Types.PvpPoint _pvpPoint;
		private readonly ResourcesCollection _travelPrice;
		private bool _requestSent;

		public VisitStateScout(ScoutPlayerResponse scoutInfo)
		{
			_pvpPoint = Main.Instance.Session.TravelMap.PvP.GetPvpPointByTravelPointId(scoutInfo.PvpPointInfo.PvpPointId);
			// Kept so it can be handed to the battle scene when the attack succeeds.
			_travelPrice = ResourcesCollection.CreateFromData(scoutInfo.PvpPointInfo.AttackPrice);
		}

		public override void OnEnter()
		{
			_screen = ScreenManager.ShowScreen<ScoutScreen>();
			_screen.SetAttackCallback(OnAttackButtonClicked);
			_screen.SetChangeOpponentCallback(OnChangeOpponentButtonClicked);
			_screen.Init();
		}

		public override void OnExit()
		{
			if (_screen != null)
				ScreenManager.RemoveScreen(_screen);
		}

		protected virtual void OnAttackButtonClicked()
		{
			// Set before sending, so TryForceExitOnShowWindow blocks leaving until
			// OnTravelPointResponse or OnError clears it.
			_requestSent = true;
			BattleCommands.TravelPointRequest(_pvpPoint.PointId, BattleTaskType.Pvp, OnTravelPointResponse, OnError);
		}

		protected virtual void OnChangeOpponentButtonClicked()
		{
			Main.Instance.Session.TravelMap.ChangePvpOpponent(_pvpPoint.PointId);
		}

		/// <summary>
		/// Shared by the scout and revenge attacks, and clears the pending flag on every outcome.
		/// An ATTACK_FAILED reply is only logged, and a reply without an AttackResultResponse
		/// extension raises a critical error. Otherwise the battle scene starts from the battle's
		/// initial state, with the travel price.
		/// </summary>
		protected void OnTravelPointResponse(BaseResponse response)
		{
			_requestSent = false;

			if (response.Type == BaseResponse.Types.Type.ATTACK_FAILED)
			{
				Logger.Warning("OnTravelPointResponse: ATTACK_FAILED response");
				return;
			}

			AttackResultResponse attackResult =
				response.GetExtension<AttackResultResponse>(AttackResultResponse.Cmd);
			if (attackResult == null)
			{
				ErrorHandler.CriticalError(ErrorType.GoToPvpError,
					"VisitStateMain: unexpected response " + response.Type);
				return;
			}

			Main.Instance.SceneController.GoToBattle(BattleData.CreateWithInitialState(attackResult.Battle),
				_travelPrice);
			Main.Instance.Session.BackToLocationExecutor.Clear();
		}

		protected void OnError(string error)
		{
			_requestSent = false;
			Logger.Warning("OnTravelPointResponse.OnError: " + error);
		}

		/// <summary>
		/// Here a unit blocked for input does not end the click; it falls through to the
		/// trophy-room check. Animals and customize objects are not checked in this state.
		/// </summary>
		public override void OnLocationClick(Vector2 screenPosition)
		{
			Unit unit = Game.Instance.Location.Units.SelectionHelper.FindCycled(screenPosition);
			if (unit != null && Game.Instance.TouchHandler.IsInputAllowed(unit.gameObject))
			{
				if (unit.IsChild())
				{
					Main.Instance.GuiManager.ShowDialog<ChildInfoDialog>().Init(unit);
				}
				else
				{
					Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>().InitOnlyView(unit, false);
				}

				return;
			}

			RoomBase room = Game.Instance.Location.Rooms.GetInScreenPosition(screenPosition);
			if (room != null && room.Room.Type == Types.Type.TROPHY_ROOM)
			{
				ProfileDialog profileDialog = Main.Instance.GuiManager.ShowDialog<ProfileDialog>();
				profileDialog.Init(Game.Instance.Location.Owner.Id, null, () =>
				{
					profileDialog.ScrollToTrophies();
				});
			}
		}

		public override bool TryForceExitOnShowWindow()
		{
			// False only while an attack request awaits its response.
			return !_requestSent;
		}
	}

	public class VisitStateSimple : VisitStateMain
	{
		private VisitScreen _screen;

		public VisitStateSimple()
		{
		}

		public override void OnEnter()
		{
			_screen = ScreenManager.ShowScreen<VisitScreen>();
			_screen.Init();
		}

		public override void OnExit()
		{
			if (_screen != null)
				ScreenManager.RemoveScreen(_screen);
		}

		/// <summary>
		/// A plain visit has no pending request, so it always agrees to exit.
		/// </summary>
		public override bool TryForceExitOnShowWindow()
		{
			return true;
		}
	}
}
