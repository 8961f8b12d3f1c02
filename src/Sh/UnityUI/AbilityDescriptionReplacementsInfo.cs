/*
 * Holds an ordered list of placeholder substitutions for ability description text and applies them
 * to a source string in the order they were added. Each value is either taken as given (Add) or
 * localized through Localization.Get when first needed (AddAndLocalizeOnDemand), then wrapped in a
 * color by AbilityDescriptionFormatter.Colorize. Merge and ApplyCustomLid store a combined or
 * relocalized value in each entry's cache, and GetValue returns that cache in place of
 * recomputing. Append shares entry objects by reference, so later Merge or ApplyCustomLid calls on
 * either instance change entries held by both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sh.Utils.Log;

namespace Sh.UnityUI
{
    public class AbilityDescriptionReplacementsInfo
    {
        /// <summary>
        /// Order matters: Replace applies entries in list order, and duplicate-key entries sit
        /// right after the entry that produced them.
        /// </summary>
        private readonly IList<ReplacementInfo> _replacements;
        /// <summary>
        /// Color given to every entry created by this instance; appended entries keep their own
        /// color.
        /// </summary>
        private readonly string _color;


        public AbilityDescriptionReplacementsInfo(string color)
        {
            _replacements = new List<ReplacementInfo>();
            _color = color;
        }

        public void Add(string key, string value)
        {
            _replacements.Add(new ReplacementInfo(key, value, _color, true));
            TryAddDuplicate(key, value, true);
        }

        public void AddAndLocalizeOnDemand(string key, string value)
        {
            _replacements.Add(new ReplacementInfo(key, value, _color, false));
            TryAddDuplicate(key, value, false);
        }

        /// <summary>
        /// Runs after the new entry is already in the list, so the count includes it.
        /// </summary>
        private void TryAddDuplicate(string key, string value, bool alreadyLocalized)
        {
            string duplicateKey;
            if (TryGetDuplicateKey(key, out duplicateKey))
            {
                _replacements.Add(new ReplacementInfo(duplicateKey, value, _color, alreadyLocalized));
            }
        }


        private bool TryGetDuplicateKey(string key, out string duplicateKey)
        {
            // Example: a second Add of "{dmg}" finds 2 matches and adds "{dmg:2}"; a third finds 3
            // and adds "{dmg:3}". Generated keys differ from the original, so they never raise its
            // count.
            int count = _replacements.Count(r => r.Key == key);
            if (count <= 1)
            {
                duplicateKey = null;
                return false;
            }

            // Every closing brace in the key is rewritten; the format's doubled brace emits one
            // literal "}".
            duplicateKey = key.Replace("}", string.Format(":{0}}}", count));
            return true;
        }

        public string Replace(string source)
        {
            var sb = new StringBuilder(source);
            foreach (ReplacementInfo replacement in _replacements)
            {
                replacement.Apply(sb);
            }
            return sb.ToString();
        }

        public void Merge(AbilityDescriptionReplacementsInfo operand, string format = "[{0}-{1}]")
        {
            foreach (ReplacementInfo replacement in _replacements)
            {
                // Only the first operand entry with a matching key is used; own keys missing from
                // the operand are left unchanged.
                ReplacementInfo replacementInfo = operand._replacements.FirstOrDefault(element => element.Key == replacement.Key);
                if (replacementInfo == null)
                {
                    continue;
                }

                replacement.Merge(replacementInfo, format);
            }
        }

        public void ApplyCustomLid(string customLid, bool colorize)
        {
            foreach (ReplacementInfo replacement in _replacements)
            {
                replacement.ApplyCustomLid(customLid, colorize);
            }
        }

        public void ApplyCustomLid(string customLid, string color)
        {
            foreach (ReplacementInfo replacement in _replacements)
            {
                replacement.ApplyCustomLid(customLid, color);
            }
        }

        public void Append(AbilityDescriptionReplacementsInfo info)
        {
            // Appending an instance to itself would add to the list while enumerating it, which
            // List<T> rejects with an exception.
            if (ReferenceEquals(info._replacements, _replacements))
            {
                return;
            }
            foreach (ReplacementInfo replacement in info._replacements)
            {
                _replacements.Add(replacement);
            }
        }

        private class ReplacementInfo
        {
            public readonly string Key;
            private readonly string _value;
            private readonly string _color;
            private readonly bool _alreadyLocalized;
            /// <summary>
            /// An empty cache means no merged or custom value exists yet, so GetValue builds the
            /// value from _value.
            /// </summary>
            private string _valueCache = string.Empty;
            public ReplacementInfo(string key, string value, string color, bool alreadyLocalized)
            {
                Key = key;
                _value = value;
                _color = color;
                _alreadyLocalized = alreadyLocalized;
            }

            private string GetValue()
            {
                return string.IsNullOrEmpty(_valueCache)
                   ? AbilityDescriptionFormatter.Colorize(_alreadyLocalized ? _value : Localization.Get(_value), _color)
                   : _valueCache;
            }

            public void Apply(StringBuilder source)
            {
                // For on-demand entries the key is searched first, so Localization.Get runs only
                // for keys present in the text.
                if (_alreadyLocalized || source.Contains(Key))
                {
                    source.Replace(Key, GetValue());
                }
            }

            public void Merge(ReplacementInfo replacement, string format)
            {
                if (Key != replacement.Key)
                {
                    Logger.WarningFormat("Difference keys (expected: {0}, but actual: {1}!", Key, replacement.Key);
                    return;
                }

                string value = GetValue();
                string replacementValue = replacement.GetValue();
                // Identical values leave the cache untouched, so no range is shown.
                if (value == replacementValue)
                {
                    return;
                }

                // With format "[{0}-{1}]" and values 10 then 15 this yields "[10-15]"; merging 20
                // afterwards wraps the cache again, giving "[[10-15]-20]".
                _valueCache = string.IsNullOrEmpty(_valueCache)
                    ? string.Format(format, AbilityDescriptionFormatter.Colorize(value, _color), AbilityDescriptionFormatter.Colorize(replacementValue, replacement._color))
                    : string.Format(format, _valueCache, AbilityDescriptionFormatter.Colorize(replacementValue, replacement._color));
            }

            public void ApplyCustomLid(string customLid, bool colorize)
            {
                // GetValue returns any earlier cache, so it becomes the argument to the custom
                // lid, and repeated calls build on each other.
                _valueCache = colorize
                    ? AbilityDescriptionFormatter.Colorize(Localization.Get(customLid, GetValue()), _color)
                    : Localization.Get(customLid, GetValue());
            }

            /// <summary>
            /// Colors with the given color in place of the entry's own.
            /// </summary>
            public void ApplyCustomLid(string customLid, string color)
            {
                _valueCache = AbilityDescriptionFormatter.Colorize(Localization.Get(customLid, GetValue()), color);
            }
        }
    }
}
