namespace Sh.Trophy
{
    /// <summary>
    /// A trophy the player has: its grade, progress towards the next one, when it was received
    /// and whether the player has not seen it yet.
    /// </summary>
    public class PlayerTrophy
    {
        public int Id { get; private set; }
        public int Grade { get; private set; }
        public int Progress { get; private set; }
        public int ReceiveDate { get; private set; }
        public bool IsNew { get; set; }

        public PlayerTrophy(int id, int grade, int progress, int receiveDate, bool isNew)
        {
            Id = id;
            Grade = grade;
            Progress = progress;
            ReceiveDate = receiveDate;
            IsNew = isNew;
        }
    }
}
