/*
 * Holds one audio entry read from a JSON node: an id and a file name that must both be present,
 * plus a volume, pitch and delay that fall back to defaults. CreateEmpty builds a placeholder
 * through the same constructor and flags it as fake.
 */
using JetBrains.Annotations;
using SimpleJSON;

namespace Sh.Audio
{
    public class AudioData
    {
        private bool _fake;

        public AudioData(JSONNode node)
        {
            // A missing id or file throws, and the message includes the node's text.
            if (node["id"] == null)
                throw new System.Exception("Audio data not contains id " + (string)node);
            Id = node["id"].AsString;
            if (node["file"] == null)
                throw new System.Exception("Audio data not contains file " + (string)node);
            File = node["file"].AsString;
            // The defaults are volume 100, pitch 1, and delay 0 when the key is absent.
            Volume = node["volume"] == null ? 100f : node["volume"].AsFloat;
            Pitch = node["pitch"] == null ? 1f : node["pitch"].AsFloat;
            if (node["delay"] != null) Delay = node["delay"].AsFloat;
        }

        public float Delay { get; private set; }
        public string File { get; private set; }
        public float Volume { get; private set; }
        public float Pitch { get; private set; }
        public string Id { get; private set; }

        public string FileWithoutExtension
        {
            get
            {
                // The path is cut at the first occurrence of its extension text, so
                // "music/theme.ogg" gives "music/theme". A fake entry gives an empty string.
                return _fake ? string.Empty : File.Substring(0, File.IndexOf(System.IO.Path.GetExtension(File), System.StringComparison.Ordinal));
            }
        }
        
        public bool IsFake
        {
            get { return _fake; }
        }

        public static AudioData CreateEmpty(string id)
        {
            var json = new JSONClass();
            json["id"] = new JSONDataString(id);
            json["file"] = new JSONDataString(string.Empty);
            var ret = new AudioData(json);
            ret._fake = true;
            return ret;
        }
    }
}
