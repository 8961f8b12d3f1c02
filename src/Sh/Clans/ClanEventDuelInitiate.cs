/*
 * Open duel invitation from a clan member. Only another player standing in their own location may
 * accept it, and TryAccept otherwise shows a message for each failing reason. For the current
 * player's own invitation, init and dispose tell the dispatcher that a duel appeared or went away.
 */
using Sh.Chat;
using Sh.ServerInteraction;
using Sh.UnityUI.GuiSystem;

namespace Sh.Clans {
  public class ClanEventDuelInitiate : AbstractClanEvent {
    public ClanEventDuelInitiate(BaseClanEvent serverData, ClanEventParticipant initiator) : base(serverData, initiator) {
    }

    private bool InitiatorIsCurrentPlayer() {
      return Initiator.GameId == Game.Id;
    }

    private bool IsOurLocation() {
      // Game.Instance is checked first so the location owner is never read when no game instance
      // exists.
      return Game.Instance != null && Game.Instance.Location.Owner.Id == Game.Id;
    }

    public bool CanAccept() {
      return !InitiatorIsCurrentPlayer() && IsOurLocation();
    }

    public void TryAccept() {
      if (!CanAccept()) {
        if (InitiatorIsCurrentPlayer()) {
          Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Duel.Error.Accept.Self"));
        }

        if (!IsOurLocation()) {
          Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Duel.Error.Accept.InVisit"));
        }

        return;
      }

      Main.Instance.Session.ClanManager.AcceptDuel(Id, Initiator.GameId);
    }

    public override bool IsExpired() {
      // Strictly greater: with CreateTime 1000 and a 600 second lifetime the invitation is still
      // live at 1600 and expired from 1601.
      return GameTime.ServerTime - CreateTime > DataHelper.Clans.DuelInitiateSecondsToLive;
    }

    public override void PerformOnInit(ClanEventPerformContext context) {
      if (InitiatorIsCurrentPlayer()) {
        context.EventsDispatcher.CallDuelExistenceChanged(true);
      }
    }

    public override void PerformOnRuntime(ClanEventPerformContext context) {
    }

    public override void Dispose(ClanEventPerformContext context) {
      if (InitiatorIsCurrentPlayer()) {
        context.EventsDispatcher.CallDuelExistenceChanged(false);
      }
    }

    public override IChatMessage CreateClanChatMessage() {
      return new ClanChatMessageDuelInitiate(this, new ClanChatMessageAuthor(Initiator));
    }
  }
}
