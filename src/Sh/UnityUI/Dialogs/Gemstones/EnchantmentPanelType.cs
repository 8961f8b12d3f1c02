namespace Sh.UnityUI.Dialogs.Gemstones
{
    /// <summary>
    /// The panels of the gemstones room dialog; the main panel is the menu of the others.
    /// </summary>
    public enum EnchantmentPanelType
    {
        Main,
        UpgradeEquipment,
        UpgradeGemstone,
        ModificationGemstone,
        CraftPieceProcessing
    }
}
