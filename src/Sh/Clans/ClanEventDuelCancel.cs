/*
 * Server notice withdrawing a duel; it carries no real initiator and yields no chat entry.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans {
  public class ClanEventDuelCancel : AbstractClanEvent {
    private readonly int _gameId;
    private bool _isPerformed;

    public ClanEventDuelCancel(BaseClanEvent serverData, int gameId)
      : base(serverData, ClanEventParticipant.Invalid) {
      _gameId = gameId;
    }

    public override void PerformOnRuntime(ClanEventPerformContext context) {
      context.ClanEvents.RemoveDuelInitiateEvents(_gameId);
      _isPerformed = true;
    }

    public override IChatMessage CreateClanChatMessage() {
      return null;
    }

    /// <summary>
    /// Becomes true only after PerformOnRuntime has run, so the event counts as expired once its
    /// removal is done.
    /// </summary>
    public override bool IsExpired() {
      return _isPerformed;
    }
  }
}
