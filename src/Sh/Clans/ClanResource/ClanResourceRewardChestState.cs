namespace Sh.Clans.ClanResource
{
    /// <summary>
    /// How a clan war chest of the current period stands against the clan's resources. Close is a
    /// chest below the earned one (a higher chest was earned), Locked one above it.
    /// </summary>
    public enum ClanResourceRewardChestState
    {
        NotEnoughResources,
        Earned,
        EarnedHigherChest,
        Close = EarnedHigherChest,
        Locked = NotEnoughResources,
    }
}
