/*
 * Runs after a press begins on the location. It shows a switch-to-editor button with a countdown
 * at the touch point. If the press is still held once the configured delay has passed, it opens
 * the editor when allowed, or otherwise falls back to the default state. Releasing, dragging,
 * clicking a main button or a window forcing exit all return to the default state. OnEnter records
 * the start time, and the first Update shows the GUI.
 */
using Sh.UnityUI.Screens;
using UnityEngine;

namespace Sh.LocationState
{
	public class MainStateSwitchToEditor : MainStateBase
	{
		public MainStateSwitchToEditor(Vector2 position)
		{
			_touchPosition = position;
		}
		
		public override void OnEndPress(Vector2 screenPosition, int touchId)
		{
			Game.Instance.Location.SetState(MainStateDefault.Instance);
		}

		public override void OnEnter()
		{
			base.OnEnter();
			_startTimeStamp = GameTime.MillisecondsFromStart;
		}

		public override void OnExit()
		{
			RemoveGui();
			DisableMainButtons();
		}

		public override void Update()
		{
			if (!_guiShown)
			{
				ShowGui();
			}
			
			float s = GameTime.MillisecondsFromStart - _startTimeStamp;
			// Elapsed milliseconds since OnEnter. For example, with a 500 ms setting and entry at
			// 10000 ms, the editor check first runs on the frame after 10500 ms.
			if (s > DataHelper.GlobalSettings.MillisecondsBeforeSwitchToEditor)
			{
				if (CanOpenEditor(true))
				{
					Game.Instance.Location.Editor.Open();	
				}
				else
				{
					Game.Instance.Location.StateManager.SetState(MainStateDefault.Instance);
				}
			}
		}

		private void RemoveGui()
		{
			if (_guiShown)
			{
				MainScreen mainScreen = Game.Instance.GetMainScreen();
				mainScreen.HideSwitchToEditorButton();
			}
		}
		
		private void ShowGui()
		{
			_guiShown = true;
			MainScreen mainScreen = Game.Instance.GetMainScreen();
			// The button gets the same delay as the check in Update, so its countdown ends when
			// the switch happens.
			mainScreen.ShowSwitchToEditorButton(DataHelper.GlobalSettings.MillisecondsBeforeSwitchToEditor, _touchPosition);
		}

		public override void ContinueDrag(Vector3 position, Vector2 screenPosition, int touchId)
		{
			Game.Instance.Location.StateManager.SetState(MainStateDefault.Instance);
		}

		protected override bool HasMainButtons()
		{
			return true;
		}

		protected override bool SwitchToEditorAllowed()
		{
			return false;
		}

		protected override void AnyButtonClick()
		{
			Game.Instance.Location.StateManager.SetState(MainStateDefault.Instance);
		}

		public override bool TryForceExitOnShowWindow()
		{
			Game.Instance.Location.SetState(MainStateDefault.Instance);
			return true;
		}

		private float _startTimeStamp;
		private bool _guiShown;
		private readonly Vector2 _touchPosition;
	}
}
