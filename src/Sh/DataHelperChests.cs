/*
 * Serves two dictionaries from the same config stream, chest definitions and chest reward info,
 * both keyed by id. Both wrappers are created together with the instance, and SetDataReader and
 * Clear act on both of them together. The Has methods check for presence without logging, while
 * the Get methods log an error and return null on a miss, so callers can test first and avoid the
 * error logs.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    public class DataHelperChests : IDataHelperElement
    {
        private readonly IMessagesDictionary<Chest> _data =
            MessagesReaderFactory.CreateForRepeatedWithId(Chest.DefaultInstance, (uint) Config.CONFIG_CHEST);

        private readonly IMessagesDictionary<ChestRewardInfo> _chestRewardInfo =
            MessagesReaderFactory.CreateForRepeatedWithId(ChestRewardInfo.DefaultInstance,
                (uint) Config.CONFIG_CHEST_REWARD_INFO);

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _data.SetDataReader(reader);
            _chestRewardInfo.SetDataReader(reader);
        }

        public void Clear()
        {
            _data.Clear();
            _chestRewardInfo.Clear();
        }

        public void PreloadRange(List<int> ids)
        {
            // Only chest definitions are preloaded for the given ids; reward info is not preloaded
            // here.
            _data.PreloadRange(ids);
        }

        public bool HasChest(int id)
        {
            return _data.ContainsKey(id);
        }

        public Chest GetChest(int id)
        {
            Chest result;
            if (!_data.TryGetValue(id, out result))
            {
                Logger.Error("No chest " + id);
                return null;
            }
            return result;
        }

        public bool HasChestRewardInfo(int chestId)
        {
            return _chestRewardInfo.ContainsKey(chestId);
        }

        public ChestRewardInfo GetChestRewardInfo(int chestId)
        {
            ChestRewardInfo result;
            // Reward info is looked up by the chest's id, so both dictionaries share one key
            // space.
            if (!_chestRewardInfo.TryGetValue(chestId, out result))
            {
                Logger.Error("No chestRewardInfo for chestId " + chestId);
                return null;
            }
            return result;
        }
    }
}
