namespace Sh
{
    /// <summary>
    /// Tags of the settings package's sections that the data helpers read by name: field number
    /// shifted left by three, with the length-delimited wire type.
    /// </summary>
    public enum Config : uint
    {
        CONFIG_ACHIEVEMENT = (130 << 3) | 2,
        CONFIG_ADVERTISING_SETTINGS = (131 << 3) | 2,
        CONFIG_ANIMAL = (132 << 3) | 2,
        CONFIG_AUTO_CLICKER = (133 << 3) | 2,
        CONFIG_BATTLE_NAVIGATION = (134 << 3) | 2,
        CONFIG_BREEDING_SETTINGS = (135 << 3) | 2,
        CONFIG_CAPTCHA = (136 << 3) | 2,
        CONFIG_CHEST = (137 << 3) | 2,
        CONFIG_CHEST_REWARD_INFO = (138 << 3) | 2,
        CONFIG_CLAN_ICONS_SETTINGS = (139 << 3) | 2,
        CONFIG_CLAN_WARS_SETTINGS = (140 << 3) | 2,
        CONFIG_GLOBAL_CLAN_SETTINGS = (141 << 3) | 2
    }
}
