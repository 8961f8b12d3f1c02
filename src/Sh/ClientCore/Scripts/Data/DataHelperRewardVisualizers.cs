/*
 * Looks up reward visualizer records by integer id in a keyed collection that reads its entries
 * from the shared data stream once SetDataReader is given a reader; Clear drops them.
 */
using Sh.Settings;

namespace Sh.ClientCore.Scripts.Data
{
    public class DataHelperRewardVisualizers : IDataHelperElement
    {
        private readonly IMessagesDictionary<RewardVisualizer> _data;

        public DataHelperRewardVisualizers()
        {
            _data = MessagesReaderFactory.CreateForRepeatedWithId(RewardVisualizer.DefaultInstance,
                994u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _data.SetDataReader(reader);
        }

        public void Clear()
        {
            _data.Clear();
        }

        /// <summary>
        /// A miss is logged and answered with RewardVisualizer.DefaultInstance, so callers get a
        /// non-null object rather than null.
        /// </summary>
        public RewardVisualizer GetById(int visualizerId)
        {
            if (_data.ContainsKey(visualizerId))
            {
                RewardVisualizer visualizerAsset;
                _data.TryGetValue(visualizerId, out visualizerAsset);
                return visualizerAsset;
            }
            
            Utils.Log.Logger.Error("Can't find visualizer with id " + visualizerId);
            return RewardVisualizer.DefaultInstance;
        }
    }
}
