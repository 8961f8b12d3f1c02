/*
 * Describes one language and holds its translated strings once they are loaded. The strings are
 * indexed by line number, so the integer IDs from Localization's lid table select a line.
 * InitStrings fills the strings from file text and UnloadData drops them; IsDataLoaded tells which
 * state the locale is in.
 */
namespace Sh
{
    public class Locale
    {
        private string[] _strings;

        private readonly string _file;

        public Locale(string name, string nativeName, string code, int order)
        {
            Name = name;
            NativeName = nativeName;
            Code = code;
            Order = order;

            // The file path comes from the display name: Name "English" gives
            // localization/localization_English.lid.
            _file = "localization/localization_" + Name + ".lid";
        }

        public string Name { get; private set; }
        public string NativeName { get; private set; }
        public string Code { get; private set; }

        public int Order { get; private set; }

        public bool IsDataLoaded
        {
            get { return _strings != null; }
        }

        public void InitStrings(string data)
        {
            _strings = data.Split('\n');
            for (var i = 0; i < _strings.Length; i++)
                _strings[i] = _strings[i].Replace("\\n", "\n");
        }

        public void UnloadData()
        {
            _strings = null;
        }

        static string Format(string str, params object[] args)
        {
            var ret = str;
            for (var i = 0; i < args.Length; i++)
                ret = ret.Replace("$" + (i + 1), args[i].ToString());
            return ret;
        }

        public string TryGet(int id, params object[] args)
        {
            if (id < 0 || id > _strings.Length - 1)
                throw new System.IndexOutOfRangeException("Index " + id + " is out of range");
            return args.Length == 0 ? _strings[id] : Format(_strings[id], args);
        }

        public string GetFile()
        {
            return _file;
        }

        public long GetVersion()
        {
            return Main.Instance.ResourcesManager.GetServerVersion(_file);
        }
    }
}
