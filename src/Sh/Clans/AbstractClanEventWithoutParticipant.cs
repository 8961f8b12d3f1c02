/*
 * Base of every clan event: it keeps the server record, reads Id and CreateTime from it, and gives
 * no-op init and disposal hooks and a never-expired default that subclasses may override.
 */
using Sh.Chat;
using Sh.ServerInteraction;

namespace Sh.Clans {
  public abstract class AbstractClanEventWithoutParticipant : IClanEvent {
    private readonly BaseClanEvent _serverData;

    public abstract void PerformOnRuntime(ClanEventPerformContext context);

    public abstract IChatMessage CreateClanChatMessage();

    /// <summary>
    /// Id and CreateTime dereference this record on each access, so a null record fails the first
    /// time either is read.
    /// </summary>
    protected AbstractClanEventWithoutParticipant(BaseClanEvent serverData) {
      _serverData = serverData;
    }

    public long Id {
      get { return _serverData.Id; }
    }

    public int CreateTime {
      get { return _serverData.CreateTime; }
    }

    public virtual bool IsExpired() {
      return false;
    }

    public virtual void PerformOnInit(ClanEventPerformContext context) {
    }

    public virtual void Dispose(ClanEventPerformContext context) {
    }
  }
}
