// Stand-in for the game's server (not the real product): the settings sections of the start part.
namespace Server
{
    public partial class GameServer
    {
        // Settings sections (field numbers of the package): DataHelperProfile reads tag 626 = field 78.
        private const int ProfileSettingsSection = 78;

        /// <summary>
        /// Sh.Settings.ProfileSettings: how many entries the profile's aggression and kills/deaths
        /// histories keep (1, 2) and the icons of the tourney cups (4: first 1, second 2, third 3).
        /// </summary>
        public static void WriteCoreSettings(WireWriter package)
        {
            package.Message(ProfileSettingsSection, new WireWriter()
                    .Int(1, 20)
                    .Int(2, 20)
                    .Message(4, new WireWriter()
                            .String(1, "tourney_cup_gold")
                            .String(2, "tourney_cup_silver")
                            .String(3, "tourney_cup_bronze")));
        }
    }
}
