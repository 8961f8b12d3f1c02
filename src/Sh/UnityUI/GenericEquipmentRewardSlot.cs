namespace Sh.UnityUI
{
    /// <summary>
    /// The tile of an item reward whose item is not known yet; its prefab shows it.
    /// </summary>
    public class GenericEquipmentRewardSlot : BaseRewardSlot
    {
    }
}
