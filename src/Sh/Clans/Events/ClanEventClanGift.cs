/*
 * Clan gift event wrapping the server's gift data. Performing it passes this gift's id to
 * RemoveClanGiftsById, and its helpers report whether the gift is used up and whether the current
 * player gave it.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans.Events {
  public class ClanEventClanGift : AbstractClanEvent {
    public ClanEventClanGift(ClanGiftEvent concreteEvent, ClanEventParticipant initiator, BaseClanEvent serverData) : base(serverData, initiator) {
      ClanGift = concreteEvent;
    }

    public ClanGiftEvent ClanGift { get; private set; }

    public override void PerformOnRuntime(ClanEventPerformContext context) {
      context.ClanEvents.RemoveClanGiftsById(ClanGift.Id);
    }

    public override IChatMessage CreateClanChatMessage() {
      return new ClanChatMessageClanGift(this, new ClanChatMessageAuthor(Initiator));
    }

    public bool GiftsExpired() {
      // A remaining amount of exactly zero counts as used up.
      return ClanGift.Amount == 0;
    }

    public bool IsMyGift() {
      return ClanGift.Giver == Game.Id;
    }
  }
}
