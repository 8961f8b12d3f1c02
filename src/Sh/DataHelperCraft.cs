using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Settings;

namespace Sh
{
    /// <summary>
    /// The craft pieces of the settings by id. Unknown ids give null.
    /// </summary>
    public class DataHelperCraft : IDataHelperElement
    {
        private readonly IMessagesDictionary<CraftPiece> _pieces;
        private readonly IMessageWrapper<CraftSettings> _settings;

        public DataHelperCraft()
        {
            _pieces = MessagesReaderFactory.CreateForRepeatedWithId(CraftPiece.DefaultInstance, 1218u);
            _settings = MessagesReaderFactory.CreateForMessage(CraftSettings.DefaultInstance, 1242u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _pieces.SetDataReader(reader);
            _settings.SetDataReader(reader);
        }

        public void Clear()
        {
            _pieces.Clear();
            _settings.Clear();
        }

        /// <summary>
        /// The craft rules a workshop works by at its grade: those of the highest grade it has
        /// reached; null below the first.
        /// </summary>
        public CraftRules GetCraftRules(int roomId, int grade)
        {
            var rules = _settings.GetMessage().WorkshopRulesList
                .Where(item => item.RoomId == roomId && item.Grade <= grade)
                .OrderByDescending(item => item.Grade)
                .FirstOrDefault();
            return rules == null ? null : rules.Rules;
        }

        /// <summary>
        /// The first element of the rarity in the rules of a higher grade of the workshop (the one
        /// the player would get by upgrading); null when no grade has it.
        /// </summary>
        public CraftRules.Types.CraftElement GetFirstAvailableCraftElement(int roomId, CraftRules currentRules, Rarity rarity)
        {
            var rules = GetFirstRulesWithRarity(roomId, currentRules, rarity);
            return rules == null ? null : rules.Rules.ElementGroupsList.SelectMany(group => group.ElementsList).First(element => element.Rarity == rarity);
        }

        /// <summary>
        /// The warning shown for a rarity the workshop cannot craft yet: the grade from which it can.
        /// </summary>
        public string GetLocalizedActualWorkshopGrade(int roomId, CraftRules currentRules, Rarity rarity)
        {
            var rules = GetFirstRulesWithRarity(roomId, currentRules, rarity);
            return rules == null
                ? Localization.Get("LID.Workshop.ElementUnavailable")
                : Localization.Get("LID.Workshop.ElementAvailableFromGrade", rules.Grade);
        }

        /// <summary>
        /// The craft pieces an item of the equipment's rarity gives when disenchanted; null when it
        /// cannot be disenchanted.
        /// </summary>
        public CraftSettings.Types.EquipmentDisenchantSettings GetEquipmentDisenchantSettings(Equipment equipment)
        {
            return _settings.GetMessage().EquipmentDisenchantsList.FirstOrDefault(item => item.Rarity == equipment.Rarity);
        }

        private CraftSettings.Types.WorkshopCraftRules GetFirstRulesWithRarity(int roomId, CraftRules currentRules, Rarity rarity)
        {
            return _settings.GetMessage().WorkshopRulesList
                .Where(item => item.RoomId == roomId && item.Rules != currentRules
                               && item.Rules.ElementGroupsList.Any(group => group.ElementsList.Any(element => element.Rarity == rarity)))
                .OrderBy(item => item.Grade)
                .FirstOrDefault();
        }

        public CraftPiece GetCraftPiece(int id)
        {
            CraftPiece result;
            return _pieces.TryGetValue(id, out result) ? result : null;
        }

        public bool HasCraftPiece(int id)
        {
            return _pieces.ContainsKey(id);
        }

        public ReadOnlyCollection<CraftPiece> GetAllCraftPieces()
        {
            return _pieces.GetValues();
        }

        public void PreloadCraftPieces(List<int> ids)
        {
            _pieces.PreloadRange(ids);
        }
    }
}
