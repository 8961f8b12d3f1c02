namespace Sh.Trophy
{
    /// <summary>
    /// A pedestal of the trophy room and the trophy standing on it (none when TrophyId is null); a
    /// closed pedestal takes no trophy.
    /// </summary>
    public class TrophyPedestal
    {
        public int PedestalId { get; private set; }
        public int? TrophyId { get; set; }
        public bool IsOpen { get; set; }

        public TrophyPedestal(int pedestalId, int? trophyId, bool isOpen)
        {
            PedestalId = pedestalId;
            TrophyId = trophyId;
            IsOpen = isOpen;
        }
    }
}
