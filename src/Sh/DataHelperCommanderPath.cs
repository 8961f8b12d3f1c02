using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    /// <summary>
    /// The commander paths: their nodes and what the nodes hold at each throne level.
    /// </summary>
    public class DataHelperCommanderPath : IDataHelperElement
    {
        private readonly IMessagesDictionary<CommanderPathSettings> _paths;

        public DataHelperCommanderPath()
        {
            _paths = MessagesReaderFactory.CreateForRepeatedWithId(CommanderPathSettings.DefaultInstance, 1170u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _paths.SetDataReader(reader);
        }

        public void Clear()
        {
            _paths.Clear();
        }

        /// <summary>
        /// An unknown id is logged and gives the default settings.
        /// </summary>
        public CommanderPathSettings GetCommanderPathSettings(int id)
        {
            CommanderPathSettings result;
            if (!_paths.TryGetValue(id, out result))
            {
                Logger.Error("DataHelperCommanderPath.GetCommanderPathSettings no path with id " + id);
                return CommanderPathSettings.DefaultInstance;
            }

            return result;
        }
    }
}
