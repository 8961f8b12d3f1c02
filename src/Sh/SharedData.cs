/*
 * Stores typed values in Unity PlayerPrefs under two key spaces: AccountDependent prefixes each
 * key with the current Game.Id, while Common uses the key unchanged. Loads return the given
 * default when the key is absent. Ints, bools and enums share the int store, and longs go through
 * the string store. Reset and Save act on all of PlayerPrefs, for both instances.
 */
using UnityEngine;
using Sh.Utils;
using Sh.Utils.Log;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    public class SharedData
    {
        public static readonly SharedData AccountDependent = new SharedData(true);
        public static readonly SharedData Common = new SharedData(false);

        private readonly bool _usePlayerId;

        private SharedData(bool usePlayerId)
        {
            _usePlayerId = usePlayerId;
        }

        /// <summary>
        /// T must be an int-backed enum: the boxed value is unboxed as int, which throws
        /// InvalidCastException otherwise.
        /// </summary>
        public void SaveEnum<T>(string key, T value)
        {
            PlayerPrefs.SetInt(GetFullKey(key), (int)(object)value);
        }

        public T LoadEnum<T>(string key, T defaultValue)
        {
            if(!Contains(key))
            {
                return defaultValue;
            }

            int value = PlayerPrefs.GetInt(GetFullKey(key));
            // A stored int that names no member of T is logged and the default returned, leaving
            // the stored value in place.
            if(!System.Enum.IsDefined(typeof(T), value))
            {
                Logger.Warning("no enum for saved value " + value);
                return defaultValue;
            }

            return (T)(object)value;
        }

        public float LoadFloat(string key, float defaultValue)
        {
            return Contains(key) ? PlayerPrefs.GetFloat(GetFullKey(key)) : defaultValue;
        }

        public void SaveFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(GetFullKey(key), value);
        }

        public int LoadInt(string key, int defaultValue = 0)
        {
            return Contains(key) ? PlayerPrefs.GetInt(GetFullKey(key)) : defaultValue;
        }

        public void SaveInt(string key, int value)
        {
            PlayerPrefs.SetInt(GetFullKey(key), value);
        }

        public bool LoadBool(string key, bool defaultValue)
        {
            // Any positive stored int reads as true; zero and negatives read as false.
            return Contains(key) ? PlayerPrefs.GetInt(GetFullKey(key)) > 0 : defaultValue;
        }

        public void SaveBool(string key, bool value)
        {
            SaveInt(key, value ? 1 : 0);
        }

        public string LoadString(string key, string defaultValue)
        {
            return Contains(key) ? PlayerPrefs.GetString(GetFullKey(key)) : defaultValue;
        }

        public void SaveString(string key, string value)
        {
            PlayerPrefs.SetString(GetFullKey(key), value);
        }

        /// <summary>
        /// Stored as decimal text, since PlayerPrefs has no 64-bit integer type.
        /// </summary>
        public void SaveLong(string key, long value)
        {
            SaveString(key, value.ToString());
        }

        /// <summary>
        /// A missing key yields the default's own text, which parses back to the default.
        /// Unparsable text is logged, its key deleted, and the default returned.
        /// </summary>
        public long LoadLong(string key, long defaultValue)
        {
            string loadString = LoadString(key, defaultValue.ToString());
            long parsedResult;
            bool parseResult = long.TryParse(loadString, out parsedResult);

            if(parseResult)
            {
                return parsedResult;
            }

            Logger.WarningFormat("SharedData.LoadLong cannot parse {0}", loadString);
            Logger.Error("SharedData.LoadLong cannot parse");
            Delete(key);

            return defaultValue;
        }

        public bool Contains(string key)
        {
            return PlayerPrefs.HasKey(GetFullKey(key));
        }

        public void Delete(string key)
        {
            PlayerPrefs.DeleteKey(GetFullKey(key));
        }

        /// <summary>
        /// With Game.Id 42, key "x" becomes "game42_x"; an id of 0 only logs a warning and the key
        /// still gets the game0_ prefix.
        /// </summary>
        private string GetFullKey(string key)
        {
            if(!_usePlayerId)
            {
                return key;
            }

            if(Game.Id == 0)
            {
                Logger.Warning("SharedData.GetFullKey game id is 0");
            }
            return "game" + Game.Id + "_" + key;
        }

        public static void Reset()
        {
            PlayerPrefs.DeleteAll();
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
