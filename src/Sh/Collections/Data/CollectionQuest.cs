/*
 * Gives read-only access to one group reward entry of a collection set: its id, chest, super-quest
 * flag, localized name, and progress data derived from its harvest group rules.
 */
using System.Linq;
using Sh.Settings;

namespace Sh.Collections.Data
{
    public class CollectionQuest
    {
        private readonly CollectionGroupReward _data;

        public CollectionQuest(CollectionGroupReward data)
        {
            _data = data;
        }

        public int Id
        {
            get
            {
                return _data.Id;
            }
        }

        public int ChestId
        {
            get
            {
                return _data.ChestId;
            }
        }

        public bool IsSuperQuest()
        {
            return _data.IsSuperQuest;
        }

        public string GetLocalizedName()
        {
            return Localization.Get(_data.Name);
        }

        public Settings.Chest GetChest()
        {
            return DataHelper.Chests.GetChest(_data.ChestId);
        }

        /// <summary>
        /// Adds up the unique collection count of every rule. For example, rules needing 2 and 3
        /// collections give a maximum of 5, and a quest with no rules gives 0.
        /// </summary>
        public int GetMaximumProgress()
        {
            return _data.HarvestGroupRulesList.Sum(rule => rule.UniqueCollectionsCount);
        }
        
        /// <summary>
        /// True when at least one harvest rule targets the given group id.
        /// </summary>
        public bool ContainsGroup(int groupId)
        {
            return _data.HarvestGroupRulesList.Any(rule => rule.GroupId == groupId);
        }
    }
}
