/*
 * Builds a named tracker event with integer parameters and flattens them into one string of
 * key=value pairs separated by semicolons. SetParameter returns the event, so calls can be
 * chained.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sh.Stats.MyTracker
{
    public class MyTrackerEvent
    {
        public readonly string Name;
        private readonly MyTrackerEventParameters _parameters;

        public MyTrackerEvent(string name)
        {
            Name = name;
            _parameters = new MyTrackerEventParameters();
        }

        public MyTrackerEvent SetParameter(string parameterName, int value)
        {
            _parameters.Set(parameterName, value);
            return this;
        }

        public string CreateParametersString()
        {
            return _parameters.CreateString();
        }
    }

    public class MyTrackerEventParameters
    {
        private const string KeyValueDelimiter = "=";
        private const string ParametersDelimiter = ";";
        private readonly Dictionary<string, string> _map = new Dictionary<string, string>();

        public MyTrackerEventParameters()
        {
        }

        /// <summary>
        /// Setting a name again overwrites its value instead of adding a second pair.
        /// </summary>
        public void Set(string parameterName, int value)
        {
            _map[parameterName] = value.ToString();
        }

        public string CreateString()
        {
            // Example: a=1 and b=2 give "a=1;b=2", with pairs in the dictionary's enumeration
            // order. With no parameters the result is an empty string.
            return string.Join(ParametersDelimiter, _map.Select(((pair, i) => pair.Key + KeyValueDelimiter + pair.Value)).ToArray());
        }
    }
}
