// Stand-in for the game's server (not the real product): the settings sections of the location's
// units: the equipment they wear and their breeding.
namespace Server
{
    public partial class GameServer
    {
        // Settings sections (field numbers of the package): DataHelperEquipment reads tiers at tag
        // 1194 = field 149 and the default equipment at tag 1226 = field 153.
        private const int EquipmentTiersSection = 149;
        private const int DefaultEquipmentSection = 153;
        // DataHelperBreeding reads tag 1082 = field 135.
        private const int BreedingSection = 135;
        // The default item a pregnant unit wears (SkeletonVisualState asks for default equipment 4).
        public const int PregnancyDressId = 4;
        private const int PregnancyDressTierId = 1;
        private const string DefaultTierTag = "default";
        // Sh.Settings.EquipmentType
        private const int ArmorEquipment = 2;

        /// <summary>
        /// Sh.Settings.Equipment of the default items: id 1, type 2, tier tag 4; and the tier that
        /// carries the tag (Sh.Settings.EquipmentTier: id 1, name 4, icon 5, unit skin 12, tags 13);
        /// the breeding's times.
        /// </summary>
        public static void WriteUnitSettings(WireWriter package)
        {
            package.Message(EquipmentTiersSection, new WireWriter()
                    .Int(1, PregnancyDressTierId)
                    .String(4, "LID.Equipment.PregnancyDress")
                    .String(5, "icon_pregnancy_dress")
                    .String(12, "pregnancy_dress")
                    .String(13, DefaultTierTag));
            package.Message(DefaultEquipmentSection, new WireWriter()
                    .Int(1, PregnancyDressId)
                    .Int(2, ArmorEquipment)
                    .String(4, DefaultTierTag));
            // Sh.Settings.BreedingSettings: a pair stands 1, talks 2 and breeds 3 seconds before the
            // pregnancy.
            package.Message(BreedingSection, new WireWriter().Int(1, 5).Int(2, 10).Int(3, 30));
        }
    }
}
