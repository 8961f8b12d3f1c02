namespace Sh.UnityUI
{
    /// <summary>
    /// The tile of a gemstone reward whose gemstone is not known yet; its prefab shows it.
    /// </summary>
    public class GenericGemstoneRewardSlot : BaseRewardSlot
    {
    }
}
