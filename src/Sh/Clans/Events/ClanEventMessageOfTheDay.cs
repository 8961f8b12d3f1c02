/*
 * Clan message of the day taken from an extension on the server record; it shows no chat entry and
 * hands its text and creation time to the context on init.
 */
using Sh.Chat;
using Sh.ServerInteraction;
using Sh.Utils.Log;

namespace Sh.Clans.Events {
  public class ClanEventMessageOfTheDay : AbstractClanEventWithoutParticipant {
    private readonly string _message;

    public ClanEventMessageOfTheDay(BaseClanEvent serverData)
      : base(serverData) {
      MessageOfTheDayEvent concreteData = serverData.GetExtension<MessageOfTheDayEvent>(MessageOfTheDayEvent.Event);
      // Without the extension the error is logged and _message stays null, which PerformOnInit
      // then passes on.
      if (concreteData == null) {
        Utils.Log.Logger.Error("cant find extension of type ClanMessageOfTheDayEvent");
        return;
      }

      _message = concreteData.Text;
    }

    public override void PerformOnRuntime(ClanEventPerformContext context) {
    }

    public override IChatMessage CreateClanChatMessage() {
      return null;
    }

    public override void PerformOnInit(ClanEventPerformContext context) {
      context.SetMessageOfTheDay(_message, CreateTime);
    }
  }
}
