/*
 * Shows a training-complete icon over a unit and takes part in the unit's click-activity
 * arbitration. Init wires the icon's click to completing the training cycle, and the training
 * info's completion event to ShowCompleted. ShowCompleted plays effects, removes the icon and
 * destroys this component. Click activity is reported only while it is set and no random event is
 * running, and each change notifies ClickActivityHolderHelper.
 */
using Sh;
using Sh.Units;
using Sh.Settings;
using Sh.Rooms.HelpingComponents;
using UnityEngine;
using Sh.Rooms.StateListeners;
using Sh.Audio;
using Sh.UnityUI.LocationObjectsElements;

namespace Units
{
	public class TrainingCompleteComponent : MonoBehaviour, IClickActivityHolder, IRandomEventListener
	{
		TrainUnitInfo _info;
		TrainingCompleteIcon _icon;

		bool _clickActivity;
		bool _underRandomEvent;

		public void Init (TrainUnitInfo info, UnitStat stat)
		{
			_info = info;
			var unit = _info.Unit;
			var obj = Main.Instance.GuiFactory.CreateAnchoredUiObject<TrainingCompleteIcon> ();
			unit.GuiContainer.AddGuiObject(obj);
			obj.GetComponent().Init (unit, stat, 1);

			_icon = obj.GetComponent ();
			_icon.OnRealizeClickActivity += RealizeClickActivity;

			_info.OnTrainComplete += OnTrainCompleted;

			// Must come after _info is set, since the notification reads _info.Unit.
			ChangeClickActivity (true);
		}

		void OnTrainCompleted ()
		{
			ShowCompleted ();
		}
		
		void ShowCompleted ()
		{
			var unit = _info.Unit;
			var iconPos = (Vector2)Camera.main.WorldToScreenPoint (unit.GetHeadPos ());
			Game.Instance.TryToPlayResourceCollectEffect (null, (Vector3)iconPos, 10, null);
			
			// Unity destroys the component at the end of the frame, so the remaining lines still
			// run; OnDestroy later finds _icon null and skips a second removal.
			Destroy(this);

			ChangeClickActivity(false);

			if (_icon != null) {
				unit.GuiContainer.RemoveGuiObject (_icon);
				_icon = null;
			}

			Main.Instance.Audio.PlaySound (SoundIds.UI_Click_Collect, 1f);

			VibroHelper.Vibrate(VibroPattern.LIGHT_SHORT);
		}

		public void SetVisible (bool active)
		{
			if (_icon != null) {
				_icon.SetVisibility (active);
			}
		}

		public ClickActivityPriority GetPriority ()
		{
			return ClickActivityPriority.TrainingComplete;
		}

		public void OnRandomEventStarted ()
		{
			_underRandomEvent = true;
			ClickActivityHolderHelper.OnActivityHoldersChanged (_info.Unit);
		}

		public void OnRandomEventFinished ()
		{
			_underRandomEvent = false;
			ClickActivityHolderHelper.OnActivityHoldersChanged (_info.Unit);
		}

		void ChangeClickActivity (bool activity)
		{
			_clickActivity = activity;
			ClickActivityHolderHelper.OnActivityHoldersChanged (_info.Unit);
		}

		public bool HasClickActivity ()
		{
			// Both conditions must hold: a running random event suppresses the click without
			// clearing _clickActivity.
			return (!_underRandomEvent && _clickActivity);
		}

		public void RealizeClickActivity ()
		{
			_info.CompleteCycle ();
		}

		void OnDestroy ()
		{
			ChangeClickActivity (false);
			if (_icon != null) {
				_info.Unit.GuiContainer.RemoveGuiObject (_icon);
			}
		}
	}
}
