namespace Sh.UnityUI {

    /// <summary>
    /// A player's text entry.
    /// </summary>
    public class ChatCarouselItemContentSimpleMessage : ChatCarouselItemContentWithText<ISimpleChatMessage> {
    }
}
