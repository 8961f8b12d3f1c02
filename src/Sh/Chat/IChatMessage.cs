namespace Sh.Chat
{
    /// <summary>
    /// One entry of a chat list: ids and times for sorting, its author, and the view that draws it.
    /// </summary>
    public interface IChatMessage
    {
        long GetId();

        int GetTime();

        int GetSortTime();

        bool ShouldBeIgnored();

        System.Type GetViewType();

        IChatMessageAuthor GetAuthor();
    }
}
