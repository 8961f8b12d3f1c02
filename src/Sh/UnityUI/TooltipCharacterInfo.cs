using Sh.ServerInteraction;

namespace Sh.UnityUI
{
	/// <summary>
	/// A character as the server sends it, with the copied location changes to visit it with, if any.
	/// </summary>
	public class TooltipCharacterInfo : ITooltipCharacterInfo
	{
		private readonly Character _character;

		public TooltipCharacterInfo(Character character, CopiedLocationChanges changes = null)
		{
			_character = character;
			Changes = changes;
		}

		public string Name { get { return _character.Name; } }
		public int Level { get { return _character.Level; } }
		public int Rating { get { return _character.Rating; } }
		public int Id { get { return _character.Id; } }

		public bool HasClan()
		{
			return _character.HasClanMember && _character.ClanMember.ClanId != 0;
		}

		public int ClanId { get { return _character.ClanMember.ClanId; } }
		public ClanMemberRole ClanMemberRole { get { return _character.ClanMember.ClanMemberRole; } }

		public CopiedLocationChanges Changes { get; private set; }
	}
}
