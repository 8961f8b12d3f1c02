namespace Sh
{
    /// <summary>
    /// Why the platform sign-in is asked for: by the player's own action or automatically.
    /// </summary>
    public enum AuthorizationReason
    {
        Auto,
        UserAction,
    }
}
