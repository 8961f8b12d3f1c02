/*
 * Keeps an obstacle selected by outlining it. While no removal runs, a remove button shows the
 * first listed price; while a removal runs, a force button shows the diamond cost for the time
 * left, or a free force button when that cost is 0. Update rebuilds these buttons only when the
 * cost changes, and it returns to the default state once the obstacle is gone or ready to remove.
 * Tapping another obstacle gives it a new state of its own. Clicks that TrySelectObject does not
 * take deselect, and leaving the state turns the outline off and hides the buttons.
 */
using System;
using System.Collections.Generic;
using Sh.Audio;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Screens;
using UnityEngine;
using ResourceValue = Sh.Settings.Resources.Types.ResourceValue;

namespace Sh.LocationState {
	internal class MainStateSelectedObstacle : MainStateBase {
		/// <summary>
		/// Unity's equality check treats a destroyed object as null, which Update relies on.
		/// </summary>
		private readonly GameObject _selectedObstacle;
		// The force cost the buttons were last built for: -1 while no removal runs, -2 before the first build.
		private int _lastForceValue = -2;

		/// <summary>
		/// Instances come only from Create.
		/// </summary>
		private MainStateSelectedObstacle(GameObject selectedObstacle) {
			_selectedObstacle = selectedObstacle;
		}

		public static MainStateSelectedObstacle Create(GameObject selectedObstacle) {
			return new MainStateSelectedObstacle(selectedObstacle);
		}

		public override bool ContainsContextButtons() {
			return true;
		}

		protected override bool HasMainButtons() {
			return true;
		}

		private void RefreshContextButtons() {
			ObstacleBase obstacleBase = _selectedObstacle.GetComponent<ObstacleBase>();
			RemoveStateHolder removeStateHolder = _selectedObstacle.GetComponent<RemoveStateHolder>();
			// EnableButton adds listeners, so the buttons are rebuilt only when what they offer
			// changes, although Update calls this every frame.
			int forceValue = removeStateHolder == null ? -1 : MoneyUtils.GetDiamondsToForce(removeStateHolder.SecondsLeft, ProcessTimeCost.Types.ProcessType.REMOVE_OBSTACLE_PROCESS);
			// With no removal the value is -1, so the first call (starting from -2) builds the
			// remove button and later frames skip. A removal cost going from 30 to 29 diamonds
			// rebuilds twice.
			if (forceValue == _lastForceValue)
				return;
			_lastForceValue = forceValue;
			if (removeStateHolder == null) {
				Game.Instance.GetMainScreen().EnableButton(ButtonType.RemoveObstacle, new List<Action>
					{RemoveObstacle});
				// Only the first resource in RemovePrice is shown as the cost.
				ResourceValue removePrice = obstacleBase.Obstacle.RemovePrice.ValuesList[0];
				Game.Instance.GetMainScreen().SetCost(ButtonType.RemoveObstacle,
					removePrice.Type, removePrice.Value);
			}
			else {
				int moneyForForce = forceValue;
				MainScreen mainScreen = Game.Instance.GetMainScreen();
				mainScreen.DisableButton(ButtonType.RemoveObstacle);
				// A force cost of 0 shows the free variant instead of the priced button.
				if (moneyForForce == 0) {
					mainScreen.DisableButton(ButtonType.ForceBuild);
					mainScreen.EnableButton(ButtonType.ForceBuildFree, new List<Action> {
                        ForceRemoveObstacle });
				}
				else {
					mainScreen.DisableButton(ButtonType.ForceBuildFree);
					mainScreen.DisableButton(ButtonType.ForceBuild);
					mainScreen.EnableButton(ButtonType.ForceBuild, new List<Action> {
                        ForceRemoveObstacle
					});
					mainScreen.SetCost(ButtonType.ForceBuild, ResourceType.DIAMOND, moneyForForce);
				}
			}
		}

		public override void Update() {
			// A destroyed obstacle compares equal to null here, so its removal ends the selection.
			if (_selectedObstacle == null) {
				Game.Instance.Location.SetState(MainStateDefault.Instance);
				return;
			}
			RemoveStateHolder raiseStateHolder = _selectedObstacle.GetComponent<RemoveStateHolder>();
			// A finished removal also ends the selection before the buttons are refreshed.
			if (raiseStateHolder != null &&
			    raiseStateHolder.IsReadyToRemove()) {
				Game.Instance.Location.SetState(MainStateDefault.Instance);
				return;
			}
			RefreshContextButtons();
		}

		public override void OnEnter() {
			base.OnEnter();
			ObstacleBase obstacleBase = _selectedObstacle.GetComponent<ObstacleBase>();
			// Sets the _Outline shader value on every material of the first renderer found on the
			// obstacle or its children; RemoveSelectedFrame sets it back to 0.
			Array.ForEach(obstacleBase.gameObject.GetComponentInChildren<Renderer>().materials, m =>
			{
				m.SetFloat("_Outline", 1f);
			});
			RefreshContextButtons();
			Main.Instance.Audio.PlaySound(SoundIds.Click);
		}

		/// <summary>
		/// Returns true for any obstacle hit, so tapping the selected one again keeps this state,
		/// while another obstacle gets a fresh state.
		/// </summary>
		protected override bool TrySelectObstacle(Vector2 screenPosition) {
			GameObject onTouchObject = Game.Instance.Location.Obstacles.GetInScreenPosition(screenPosition);
			if (onTouchObject == null)
				return false;
			if (onTouchObject != _selectedObstacle)
				Game.Instance.Location.SetState(Create(onTouchObject));
			return true;
		}

		public override void OnLocationClick(Vector2 screenPosition) {
			// Clicks not taken by TrySelectObject return to the default state.
			if (TrySelectObject(screenPosition))
				return;
			Game.Instance.Location.SetState(MainStateDefault.Instance);
		}

		private void RemoveObstacle() {
			// Each button press builds a new helper for the obstacle; this state sees the result
			// only through Update.
			Obstacles.ObstacleWorkHelper obstacleWorkHelper = new Obstacles.ObstacleWorkHelper(_selectedObstacle);
			obstacleWorkHelper.RemoveObstacle();
		}

		private void ForceRemoveObstacle() {
			Obstacles.ObstacleWorkHelper obstacleWorkHelper = new Obstacles.ObstacleWorkHelper(_selectedObstacle);
			obstacleWorkHelper.ForceRemove();
		}

		private void RemoveSelectedFrame() {
			if (_selectedObstacle != null)
				Array.ForEach(_selectedObstacle.GetComponentInChildren<Renderer>().materials, m =>
				{
					m.SetFloat("_Outline", 0f);
				});
		}

		public override void OnExit() {
			DisableMainButtons();
			DisableContextButtons();
			RemoveSelectedFrame();
		}

		protected override bool SwitchToEditorAllowed() {
			return false;
		}

		public override bool TryForceExitOnShowWindow() {
			// Returns true without changing state, so the selection stays while the window is
			// shown.
			return true;
		}
	}
}
