using System.Collections.Generic;
using System.Linq;
using Sh.UnityUI.Dialogs.Crusade.CreateSquad;

namespace Sh.Crusade
{
    /// <summary>
    /// Remembers, per account, the unit ids of the squad the last crusade started with, so the
    /// squad dialog can fill its slots with them again.
    /// </summary>
    public class CrusadePreviousSquadManager
    {
        private const string SharedDataKey = "Crusade.PreviousSquad";

        public void SaveSquads(List<int> unitIds)
        {
            SharedData.AccountDependent.SaveString(SharedDataKey, string.Join(",", unitIds));
        }

        /// <summary>
        /// The items of the previous squad's units, in the squad's order, among the given ones;
        /// units no longer there are skipped.
        /// </summary>
        public LinkedList<CrusadeUnitManagementItemData> GetSquad(IList<CrusadeUnitManagementItemData> items)
        {
            var result = new LinkedList<CrusadeUnitManagementItemData>();
            string saved = SharedData.AccountDependent.LoadString(SharedDataKey, string.Empty);
            foreach (string id in saved.Split(','))
            {
                int unitId;
                if (!int.TryParse(id, out unitId))
                {
                    continue;
                }

                CrusadeUnitManagementItemData item = items.FirstOrDefault(i => i != null && i.Unit != null && i.Unit.Id == unitId);
                if (item != null)
                {
                    result.AddLast(item);
                }
            }

            return result;
        }
    }
}
