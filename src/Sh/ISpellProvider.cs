namespace Sh
{
    /// <summary>
    /// One spell of any kind (factory, portal or crusade spell) as the spell UI shows it: its
    /// look, its ability and grade, and how many of it the player holds.
    /// </summary>
    public interface ISpellProvider
    {
        int GetId();
        int GetAbilityId();
        string GetIcon();
        string GetNameLid();
        string GetPurchaseDescriptionLid();
        int GetGrade();
        int GetTotalSpellsCount();

        /// <summary>
        /// A reward's spells join the ones the player holds.
        /// </summary>
        void AddToStorage(int count);
    }
}
