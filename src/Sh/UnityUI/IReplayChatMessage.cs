/*
 * Replay chat message: availability, long replay id, attacker and defender with their tooltip
 * contexts, and copied location changes.
 */
using Sh.ServerInteraction;

namespace Sh.UnityUI
{
	public interface IReplayChatMessage : ISimpleChatMessage
	{
		bool IsAvailable();
		
		long GetReplayId();

		CharacterWithClanInfo GetAttacker();

		CharacterWithClanInfo GetDefender();

		CharacterTooltipContext CreateAttackerTooltipContext();

		CharacterTooltipContext CreateDefenderTooltipContext();

		CopiedLocationChanges GetCopiedLocationChanges();
	}
}
