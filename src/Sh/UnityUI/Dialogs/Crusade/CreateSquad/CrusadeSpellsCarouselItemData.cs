using System;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
	/// <summary>
	/// A spell slot of the crusade squad: empty while Spell is null.
	/// </summary>
	public class CrusadeSpellsCarouselItemData
	{
		private readonly Func<DragItemBase, DragItemBase, bool> _dropAction;

		public CrusadeSpellsCarouselItemData(Func<DragItemBase, DragItemBase, bool> dropAction)
		{
			_dropAction = dropAction;
		}

		public Settings.Spell Spell { get; private set; }

		public int Grade { get; private set; }

		public Func<DragItemBase, DragItemBase, bool> DropAction => _dropAction;

		public void SetSpell(Settings.Spell spell, int grade)
		{
			Spell = spell;
			Grade = grade;
		}
	}
}
