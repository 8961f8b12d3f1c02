using UnityEngine;

namespace Sh.UnityUI {

    /// <summary>
    /// A player's entry sharing an amount of a resource.
    /// </summary>
    public class ChatCarouselItemContentResourceMessage : ChatCarouselItemContentWithText<IResourceChatMessage> {
        [SerializeField]
        ChatCarouselResourcesView _resourcesView;

        protected override void RefreshDetails() {
            _resourcesView.Init(ChatMessage.GetResourceType(), ChatMessage.GetCount());
        }
    }
}
