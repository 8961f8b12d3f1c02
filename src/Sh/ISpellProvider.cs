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
    }
}
