/*
 * Keeps the last known count of unread chat messages. The nested Mutable type adds the setter,
 * which stores a count and raises OnNewMessages with it on every call, even when the count is
 * unchanged.
 */
namespace Sh.Chat
{
    public class ChatNewMessagesProvider : IChatNewMessagesProvider
    {
        public class Mutable : ChatNewMessagesProvider
        {
            public virtual void SetNewMessagesCount(int newCount)
            {
                LastKnownMessagesCount = newCount;
                DispatchNewMessages();
            }

            protected void DispatchNewMessages()
            {
                if (OnNewMessages != null)
                {
                    OnNewMessages(LastKnownMessagesCount);
                }
            }
        }

        protected int LastKnownMessagesCount;

        public event ChatNewMessagesDelegate OnNewMessages;
  
        public int GetCount()
        {
            return LastKnownMessagesCount;
        }
    }
}
