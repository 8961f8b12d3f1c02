using System;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
	/// <summary>
	/// A produced spell stack the player can drag into the crusade squad: MaxCount copies were
	/// produced, Count are still free. The empty constructor makes a blank filler item.
	/// </summary>
	public class CrusadeSpellManagementCarouselItemData
	{
		private readonly Func<DragItemBase, DragItemBase, bool> _dropAction;

		public CrusadeSpellManagementCarouselItemData()
		{
		}

		public CrusadeSpellManagementCarouselItemData(Settings.Spell spell, Func<DragItemBase, DragItemBase, bool> dropAction,
			int grade, int count)
		{
			Spell = spell;
			_dropAction = dropAction;
			Grade = grade;
			Count = count;
			MaxCount = count;
		}

		public Settings.Spell Spell { get; private set; }

		public int Grade { get; private set; }

		public int Count { get; private set; }

		public int MaxCount { get; private set; }

		public Func<DragItemBase, DragItemBase, bool> DropAction => _dropAction;

		public void UpdateCount(int count)
		{
			Count = count;
		}
	}
}
