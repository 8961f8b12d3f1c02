namespace Sh.Chat
{
    /// <summary>
    /// A chat's send cooldown.
    /// </summary>
    public interface ICooldownProvider
    {
        int GetEndTime();

        bool IsUnderCooldown();
    }
}
