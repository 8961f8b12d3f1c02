namespace Sh.UnityUI
{
    /// <summary>
    /// A character of the fake social network: the author of a wall post or comment.
    /// </summary>
    public class SocialCharacter { }
}
