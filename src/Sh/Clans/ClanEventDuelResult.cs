/*
 * Outcome of a clan duel, holding the acceptor, who won, a replay id and whether this client
 * supports the replay. Performing it clears the initiator's pending invitation and acceptance
 * events. Replays are requested through TryReplay, which rejects unsupported versions and repeated
 * requests.
 */
using Sh.Chat;
using Sh.ServerInteraction;
using Sh.UnityUI.GuiSystem;

namespace Sh.Clans {
  public class ClanEventDuelResult : AbstractClanEvent {
    private readonly ClanEventParticipant _acceptor;
    private readonly bool _isAcceptorWin;
    private readonly long _replayId;
    private readonly bool _supportedByClient;
    /// <summary>
    /// Set by the first successful TryReplay and never cleared in this class, so a replay is
    /// requested at most once per event.
    /// </summary>
    private bool _waitForResponseOrInvalid;

    public ClanEventDuelResult(BaseClanEvent serverData, ClanEventParticipant initiator, ClanEventParticipant acceptor,
      bool acceptorWin, long replayId, bool supported) : base(serverData, initiator) {
      _acceptor = acceptor;
      _isAcceptorWin = acceptorWin;
      _replayId = replayId;
      _supportedByClient = supported;
    }

    public ClanEventParticipant Acceptor {
      get { return _acceptor; }
    }

    public bool IsReplayAvailable() {
      return IsCorrectBattleVersion() && !_waitForResponseOrInvalid;
    }

    private bool IsCorrectBattleVersion() {
      return _supportedByClient;
    }

    public bool TryReplay() {
      if (!IsCorrectBattleVersion()) {
        Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Duel.Error.ReplayVersion"));
        return false;
      }

      if (_waitForResponseOrInvalid) {
        return false;
      }

      _waitForResponseOrInvalid = true;
      Battle.BattleCommands.SendGetReplayWithDefaultErrorMessage(_replayId);
      return true;
    }

    public bool IsParticipantWin(ClanEventParticipant participant) {
      // Any participant other than the acceptor is treated as the initiator's side: with
      // acceptorWin true, the acceptor gets true and everyone else false.
      return participant.GameId != Acceptor.GameId ? !_isAcceptorWin : _isAcceptorWin;
    }

    public override void PerformOnRuntime(ClanEventPerformContext context) {
      context.ClanEvents.RemoveDuelInitiateEvents(Initiator.GameId);
      context.ClanEvents.RemoveDuelAcceptEvents(Initiator.GameId);
    }

    public override IChatMessage CreateClanChatMessage() {
      return new ClanChatMessageDuelResult(this, new ClanChatMessageAuthor(Initiator));
    }
  }
}
