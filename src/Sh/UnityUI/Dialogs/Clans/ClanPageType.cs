namespace Sh.UnityUI.Dialogs.Clans
{
    /// <summary>
    /// The pages of the clan dialog.
    /// </summary>
    public enum ClanPageType
    {
        Info,
        Search,
        SearchToJoin,
        Create,
        Edit,
        SelectEmblem
    }

    /// <summary>
    /// Whose clan a clan page shows, as seen by the player.
    /// </summary>
    public enum ClanInfoType
    {
        MyClan,
        SomeClan,
        SomeClanButExsitsMy
    }
}
