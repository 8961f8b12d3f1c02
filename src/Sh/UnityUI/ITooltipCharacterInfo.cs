/*
 * Character data for a tooltip: name, level, rating, id, clan info and copied location changes.
 */
using JetBrains.Annotations;
using Sh.ServerInteraction;

namespace Sh.UnityUI
{
	public interface ITooltipCharacterInfo
	{
		string Name { get; }
		int Level { get; }
		int Rating { get; }
		int Id { get; }

		bool HasClan();

		int ClanId { get; }
		ClanMemberRole ClanMemberRole { get; }

		/// <summary>
		/// This may be null.
		/// </summary>
		[CanBeNull]
		CopiedLocationChanges Changes { get; }
	}
}
