namespace Sh.Clans
{
    /// <summary>
    /// A clan event as the clan's event list keeps it: its server id and time, its runtime effect,
    /// and the chat entry it shows.
    /// </summary>
    public interface IClanEvent
    {
        long Id { get; }

        int CreateTime { get; }

        bool IsExpired();

        void PerformOnInit(ClanEventPerformContext context);

        void PerformOnRuntime(ClanEventPerformContext context);

        void Dispose(ClanEventPerformContext context);

        Sh.Chat.IChatMessage CreateClanChatMessage();
    }
}
