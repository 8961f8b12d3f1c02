/*
 * Looks up auto clicker definitions by id and, for a given target type, that target's animation
 * name and priority. A lookup by an unknown id returns the default instance without logging. The
 * target lookups fall back to fixed values when no target of the requested type exists.
 */
using System;
using System.Linq;
using Sh.Settings;

namespace Sh
{
    public class DataHelperAutoClicker : IDataHelperElement
    {
        private readonly IMessagesDictionary<AutoClicker> _autoClickers;

        public DataHelperAutoClicker()
        {
            _autoClickers = MessagesReaderFactory.CreateForRepeatedWithId(AutoClicker.DefaultInstance,
                (uint) Config.CONFIG_AUTO_CLICKER);
        }
        
        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _autoClickers.SetDataReader(reader);
        }
        
        public void Clear()
        {
            _autoClickers.Clear();
        }
        
        public AutoClicker Get(int id)
        {
            AutoClicker autoClicker;
            return !_autoClickers.TryGetValue(id, out autoClicker)
                ? AutoClicker.DefaultInstance
                : autoClicker;
        }

        public string GetAnimation(int id, AutoClicker.Types.TargetType targetType)
        {
            var target = Get(id).TargetsList
                .FirstOrDefault(element => element.Type == targetType);
            // The first target of the requested type is used; when none is found the animation
            // name is idle.
            return target == null ? "idle" : target.Animation;
        }

        public int GetPriority(int id, AutoClicker.Types.TargetType targetType)
        {
            var target = Get(id).TargetsList
                .FirstOrDefault(element => element.Type == targetType);
            // A missing target gets the largest int as its priority value.
            return target == null ? int.MaxValue : target.Priority;
        }
    }
}
