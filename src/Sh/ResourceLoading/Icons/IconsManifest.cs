/*
 * Parses a text manifest with one icon per line into two maps: icon name to bundle, and bundle
 * name to bundle. A line reads icon, bundle and an optional "preloaded", and a bundle's preloaded
 * flag is set by the first line that names it.
 */
using System;
using System.Collections.Generic;

namespace Sh.ResourceLoading.Icons
{
    /// <summary>
    /// Which bundle holds each icon (see ResourcesIcons.IconsManifestFileName).
    /// </summary>
    public class IconsManifest
    {
        private readonly Dictionary<string, IconBundle> _bundleByIcon = new Dictionary<string, IconBundle>();
        private readonly Dictionary<string, IconBundle> _bundles = new Dictionary<string, IconBundle>();

        public IEnumerable<IconBundle> Bundles => _bundles.Values;

        public void SetData(string text)
        {
            _bundleByIcon.Clear();
            _bundles.Clear();

            foreach (string line in (text ?? string.Empty).Split('\n'))
            {
                // Splits on spaces, tabs and carriage returns and drops empty parts, so CRLF lines
                // and extra spacing parse. For example "a  b preloaded\r" gives [a, b, preloaded],
                // and a line with fewer than two parts is skipped.
                string[] parts = line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2)
                {
                    continue;
                }

                IconBundle bundle;
                if (!_bundles.TryGetValue(parts[1], out bundle))
                {
                    bundle = new IconBundle(parts[1], parts.Length > 2 && parts[2] == "preloaded");
                    _bundles[parts[1]] = bundle;
                }

                // When an icon name repeats, the last bundle listed for it wins.
                _bundleByIcon[parts[0]] = bundle;
            }
        }

        public bool Contains(string iconName)
        {
            return _bundleByIcon.ContainsKey(iconName);
        }

        public IconBundle GetBundleForIcon(string iconName)
        {
            // Throws KeyNotFoundException for an unknown icon, so call Contains first.
            return _bundleByIcon[iconName];
        }
    }

    public class IconBundle
    {
        private readonly bool _preloaded;

        public IconBundle(string name, bool preloaded)
        {
            Name = name;
            _preloaded = preloaded;
        }

        public string Name { get; }

        public bool IsPreloaded()
        {
            return _preloaded;
        }
    }
}
