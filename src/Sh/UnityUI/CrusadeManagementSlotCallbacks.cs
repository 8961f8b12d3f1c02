using System;

namespace Sh.UnityUI
{
	/// <summary>
	/// What a crusade squad slot does on click, drag start, drag end and failed drop; a null
	/// callback does nothing.
	/// </summary>
	public class CrusadeManagementSlotCallbacks<TSlot>
	{
		private readonly Action<TSlot> _onClick;
		private readonly Action<TSlot> _onDragStart;
		private readonly Action<TSlot> _onDragEnd;
		private readonly Action<TSlot> _onDropFailed;

		public CrusadeManagementSlotCallbacks(Action<TSlot> onClick, Action<TSlot> onDragStart, Action<TSlot> onDragEnd,
			Action<TSlot> onDropFailed)
		{
			_onClick = onClick;
			_onDragStart = onDragStart;
			_onDragEnd = onDragEnd;
			_onDropFailed = onDropFailed;
		}

		public void HandleClick(TSlot slot)
		{
			_onClick?.Invoke(slot);
		}

		public void HandleDragStart(TSlot slot)
		{
			_onDragStart?.Invoke(slot);
		}

		public void HandleDragEnd(TSlot slot)
		{
			_onDragEnd?.Invoke(slot);
		}

		public void HandleDropFailed(TSlot slot)
		{
			_onDropFailed?.Invoke(slot);
		}
	}
}
