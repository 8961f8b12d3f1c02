/*
 * Serves rune and rune transformation group settings read from a RuneSettings message bound to tag
 * 898. Lookups go through two dictionaries keyed by Id. Each is built from the message on first
 * use and kept until Clear drops it; SetDataReader alone leaves dictionaries that are already
 * built as they are. GetAbilityReplacement chains a rune lookup, a group lookup and a search of
 * the group's transformations.
 */
using System.Collections.Generic;
using System.Linq;
using BattleEmulation;
using Google.ProtocolBuffers;
using Sh.Settings;

namespace Sh
{
    public class DataHelperRunes : IDataHelperElement
    {
        private readonly IMessageWrapper<RuneSettings> _data;
        private Dictionary<int, Rune> _runesTmp;
        private Dictionary<int, RuneTransformationGroup> _runeGroupsTmp;

        public DataHelperRunes()
        {
            this._data = MessagesReaderFactory.CreateForMessage(RuneSettings.DefaultInstance, 898u);
        }

        private Dictionary<int, Rune> Runes
        {
            get
            {
                if (_runesTmp == null) {
                    // ToDictionary throws if two runes share an Id.
                    _runesTmp = _data.GetMessage().RunesList.ToDictionary(r => r.Id, r => r);
                }
                return _runesTmp;
            }
        }

        private Dictionary<int, RuneTransformationGroup> RuneGroups
        {
            get
            {
                if (_runeGroupsTmp == null) {
                    _runeGroupsTmp = _data.GetMessage().GroupsList.ToDictionary(g => g.Id, g => g);
                }
                return _runeGroupsTmp;
            }
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            this._data.SetDataReader(reader);
        }

        public void Clear()
        {
            _data.Clear();
            _runesTmp = null;
            _runeGroupsTmp = null;
        }

        public bool HasRune(int id)
        {
            return this.Runes.ContainsKey(id);
        }

        public Rune GetRune(int id)
        {
            if (!HasRune(id)) {
                PortableLog.Warning(string.Format("DataHelperRunes.GetRune no rune for id {0}", id));
                PortableLog.Error("DataHelperRunes.GetRune no rune for id");
                // The caller gets the default rune instead of an exception. A warning with the id
                // and an error without it are logged first.
                return Rune.DefaultInstance;
            }
            return this.Runes[id];
        }

        public RuneTransformationGroup GetGroup(int groupId)
        {
            // Unlike GetRune, this has no fallback: a missing group id throws
            // KeyNotFoundException.
            return this.RuneGroups[groupId];
        }

        public int GetAbilityReplacement(int runeId, int abilityId)
        {
            Rune rune = this.GetRune(runeId);
            RuneTransformationGroup runeGroup = this.GetGroup(rune.GroupId);
            // Takes the first transformation whose From is the ability. A result of -1 means the
            // rune's group has no transformation for it.
            RuneAbilityTransformation transformation = runeGroup.TransformationsList.FirstOrDefault(a => a.From == abilityId);
            if (transformation != null) {
                return transformation.To;
            }
            return -1;
        }
    }
}
