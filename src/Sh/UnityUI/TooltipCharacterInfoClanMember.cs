using Sh.Clans;
using Sh.ServerInteraction;

namespace Sh.UnityUI
{
	/// <summary>
	/// A member of a clan list: the role is the one the clan holds for it.
	/// </summary>
	public class TooltipCharacterInfoClanMember : TooltipCharacterInfo, ITooltipCharacterInfo
	{
		private readonly IClanMemberDataProvider _member;

		public TooltipCharacterInfoClanMember(IClanMemberDataProvider member) : base(member.Character)
		{
			_member = member;
		}

		ClanMemberRole ITooltipCharacterInfo.ClanMemberRole { get { return _member.Role.Role; } }
	}
}
