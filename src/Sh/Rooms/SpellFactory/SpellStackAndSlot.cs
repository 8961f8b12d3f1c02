/*
 * Holds two small spell value types. A stack pairs a fixed spell id with a count that each call
 * moves by one, and a slot pairs a fixed index with a spell id.
 */
namespace Sh.Rooms.SpellFactory
{
	public class SpellStack : ISpellStack
	{
		private readonly int _spellId;
		
		public SpellStack(int spellId, int count)
		{
			_spellId = spellId;
			Count = count;
		}

		public int SpellId
		{
			get { return _spellId; }
		}
		
		public int Count { get; private set; }

		public void IncreaseCount()
		{
			Count += 1;
		}

		public void DecreaseCount()
		{
			Count -= 1;
		}
	} 
	
	public class SpellSlot
	{
		public readonly int Index;
		public readonly int SpellId;

		public SpellSlot(int index, int spellId)
		{
			Index = index;
			SpellId = spellId;
		}
	}
}
