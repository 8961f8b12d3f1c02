using Sh;
using Sh.ServerInteraction;

namespace Scripts.ServerInteraction.Commands
{
    /// <summary>
    /// The player's news and mail (the admin messages) go to the location's news.
    /// </summary>
    public static class NewsCommands
    {
        public static void ProcessResponse(BaseResponse response)
        {
            if (Game.LocationExists())
            {
                Game.Instance.Location.News.SetAdminMessages(response.GetExtension(AdminMessagesResponse.Cmd).MessagesList);
            }
        }
    }
}
