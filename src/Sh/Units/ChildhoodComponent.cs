/*
 * Runs a unit's childhood timer and finishes it on a click. Each game-time tick compares the
 * server time with the start time and duration loaded from the server entry. Once the time is up,
 * it raises a grow-up bubble and waits for a click, which the click-activity helper routes back
 * through RealizeClickActivity. Finishing sends the grow-up command, plays the feedback, removes
 * the bubble and destroys the component, whose OnDestroy clears the unit's reference to it.
 */
using JetBrains.Annotations;
using Sh.Audio;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.UnityUI.LocationObjectsElements;
using Sh.Utils;
using UnityEngine;
using Units;
using Log = Sh.Utils.Log;

namespace Sh.Units
{
	public class ChildhoodComponent : TimeDependedBehaviour, IUnitStateHolder, IClickActivityHolder
	{
		private int _startTime;
		private int _duration;

		private UnitActionIcon _icon;

		private bool _waitClick;
		private bool _clickActivity;
		private bool _finished;

		private Unit _unit;

		/// <summary>
		/// Registers itself on the sibling Unit so the unit can query its child state; the Unit
		/// reference is cached for the visual refreshes.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			_unit = GetComponent<Unit>();
			if (_unit != null)
			{
				_unit.SetChildhoodComponent(this);
			}
			else
			{
				Log.Logger.Error("ChildhoodComponent.Awake no unit");
			}
		}

		private void UpdateUnitVisualController()
		{
			if (_unit != null)
			{
				_unit.VisualController.SetDirty();
			}
			else
			{
				GetComponent<UnitVisualController>().SetDirty();
			}
		}

		/// <summary>
		/// Runs only until the first tick after childhood time passes; from then on _waitClick
		/// blocks it, so the bubble is added once.
		/// </summary>
		public override void UpdateGameTime()
		{
			if (_waitClick || StillChildByTime())
			{
				return;
			}

			_waitClick = true;
			AddBubble();
			UpdateUnitVisualController();
		}

		/// <summary>
		/// In a location that is not our normal one, no icon is made, so HasClickActivity stays
		/// false even though _waitClick is set.
		/// </summary>
		private void AddBubble()
		{
			if (Game.IsNotOurNormalLocation())
			{
				return;
			}

			if (_icon != null || !_waitClick)
			{
				Log.Logger.Error("fail to add childhood bubble");
				return;
			}
			
			var icon = Main.Instance.GuiFactory.CreateAnchoredUiObject<UnitActionIcon>();
			_icon = icon.GetComponent();
			_icon.Init(Main.Instance.SpriteStorages.UnitActionIcons.GetChildGrowUpIcon(), RealizeClickActivity);
			GetComponent<Unit>().GuiContainer.AddGuiObject<UnitActionIcon>(icon);
			// Notifies the click-activity helper so this holder can become the visible one if it
			// has the highest priority.
			ChangeClickActivity(true);
		}

		private void RemoveBubble()
		{
			if (_icon == null)
			{
				Log.Logger.Error("fail to remove childhood bubble");
				return;
			}
				
			GetComponent<Unit>().GuiContainer.RemoveGuiObject<UnitActionIcon>(_icon);
			_icon = null;
			ChangeClickActivity(false);
		}

		private void FinishChildhood()
		{
			GrowUp();
			RemoveBubble();
			UpdateUnitVisualController();
			Main.Instance.Audio.PlaySound(SoundIds.UI_ChildGrow, 1f);
			VibroHelper.Vibrate(VibroPattern.LIGHT_SHORT);
			// Removing the component ends childhood; OnDestroy then unregisters it from the unit.
			Destroy(this);
		}
		
		protected override void OnDestroy()
		{
			base.OnDestroy();
			Unit unit = GetComponent<Unit>();
			if (unit != null)
			{
				unit.SetChildhoodComponent(null);
			}
		}

		private void GrowUp()
		{
			Unit unit = GetComponent<Unit>();
			Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Units.Misc.Adult $name", unit.UnitName));
			GrowUpChildCommand.Send(unit.Id);
			Game.Instance.Location.Happiness.Increase(IncreaseEventType.CHILD_GROWING_UP);
			Vector2 globalStartPos = Camera.main.WorldToScreenPoint(unit.GetHeadPos());
			Game.Instance.TryToPlayResourceCollectEffect(null, globalStartPos, 10, null);
			unit.VisualController.ResetSkeletonFollower();
		}

		public static bool CanBeAppliedToEntry(ServerInteraction.UnitEntry unitEntry)
		{
			return unitEntry.HasChildState;
		}

		public int GetCurrentDuration()
		{
			return GameTime.ServerTime - _startTime;
		}

		public int GetTotalDuration()
		{
			return _duration;
		}

		public void Load(ServerInteraction.UnitEntry entry)
		{
			_startTime = entry.ChildState.StartTime;
			_duration = entry.ChildState.Duration;
			UpdateUnitVisualController();
		}

		/// <summary>
		/// Before the click phase the age comes from time; once waiting for the click the unit
		/// stays a child until the click sets _finished.
		/// </summary>
		public bool StillChild()
		{
			return _waitClick ? !_finished : StillChildByTime();
		}

		/// <summary>
		/// Example: start 1000 and duration 300 give a child until server time 1300 (elapsed 300
		/// &gt;= 300), and an adult at 1301.
		/// </summary>
		[Pure]
		private bool StillChildByTime()
		{
			return _duration >= GetCurrentDuration();
		}

		public void SetVisible(bool active)
		{
			if (_icon != null)
			{
				_icon.SetVisibility(active);
			}
		}

		public ClickActivityPriority GetPriority()
		{
			return ClickActivityPriority.Childhood;
		}

		private void ChangeClickActivity(bool activity)
		{
			_clickActivity = activity;
			global::Units.ClickActivityHolderHelper.OnActivityHoldersChanged(GetComponent<Unit>());
		}

		/// <summary>
		/// Both flags are needed, so a waiting component with no bubble reports no activity.
		/// </summary>
		public bool HasClickActivity()
		{
			return _clickActivity && _waitClick;
		}

		public void RealizeClickActivity()
		{
			_finished = true;
			ChangeClickActivity(false);
			FinishChildhood();
		}
	}
}
