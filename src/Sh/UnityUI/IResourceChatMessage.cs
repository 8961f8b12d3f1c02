/*
 * Simple chat message that also carries a resource type and a count.
 */
using Sh.Settings;

namespace Sh.UnityUI
{
    public interface IResourceChatMessage : ISimpleChatMessage
    {
        ResourceType GetResourceType();
        int GetCount();
    }
}
