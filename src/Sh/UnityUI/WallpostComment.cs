namespace Sh.UnityUI
{
    /// <summary>
    /// A comment under a wall post of the fake social network.
    /// </summary>
    public class WallpostComment { }
}
