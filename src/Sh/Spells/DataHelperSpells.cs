/*
 * Holds three dictionaries of spell settings, for regular, portal and crusade spells, keyed by id
 * and loaded from one shared reader. Lookups by id, by ability id and by factory room run against
 * these dictionaries. It also keeps a lazily built list of providers over all three kinds, sorted
 * so that GetSpellProvider can binary-search it with a reusable key object. Clear empties the
 * dictionaries and drops that list so it is rebuilt from the next data.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.Rooms.SpellFactory;


namespace Sh.Spells{
	public class DataHelperSpells : IDataHelperElement{
		
		/// <summary>
		/// Cache for SpellProviders. Null means the list is not yet built or was discarded by
		/// Clear.
		/// </summary>
		List<ISpellProvider> _spellProvidersTmp;
		readonly SpellProviderComparer _spellProvidersComparer = new SpellProviderComparer();
		/// <summary>
		/// A single reusable search key for GetSpellProvider. Its id is overwritten on every call.
		/// </summary>
		readonly FakeSpellProvider _fakeSpellProvider = new FakeSpellProvider();

		readonly IMessagesDictionary<Settings.Spell> _spells;
		readonly IMessagesDictionary<Settings.PortalSpell> _portalSpells;
		readonly IMessagesDictionary<Settings.CrusadeSpell> _crusadeSpells;
		

		public DataHelperSpells(){
			_spells = MessagesReaderFactory.CreateForRepeatedWithId(Settings.Spell.DefaultInstance, 450u);
			_portalSpells = MessagesReaderFactory.CreateForRepeatedWithId(Settings.PortalSpell.DefaultInstance, 514u);
			_crusadeSpells = MessagesReaderFactory.CreateForRepeatedWithId(Settings.CrusadeSpell.DefaultInstance, 738u);
		}
		
		
		public void SetDataReader(LazyCodedInputStreamReader reader){
			_spells.SetDataReader(reader);
			_portalSpells.SetDataReader(reader);
			_crusadeSpells.SetDataReader(reader);
		}


		/// <summary>
		/// Built on first access and then reused. The list must be sorted with the same comparer
		/// that GetSpellProvider passes to BinarySearch, or the search results are undefined.
		/// </summary>
		List<ISpellProvider> SpellProviders{
			get{
				if (_spellProvidersTmp != null){
					return _spellProvidersTmp;
				}
				_spellProvidersTmp = new List<ISpellProvider>();
				_spellProvidersTmp.AddRange(_spells.GetValues().Select(e => (ISpellProvider) new NormalSpellProvider(e)));
				_spellProvidersTmp.AddRange(_portalSpells.GetValues().Select(e => (ISpellProvider) new PortalSpellProvider(e)));
				_spellProvidersTmp.AddRange(_crusadeSpells.GetValues().Select(e => (ISpellProvider) new CrusadeSpellProvider(e)));
				_spellProvidersTmp.Sort(_spellProvidersComparer);
				return _spellProvidersTmp;
			}
		}

		
		
		public void Clear(){
			_spells.Clear();
			_portalSpells.Clear();
			_crusadeSpells.Clear();

			// Dropping the cache makes the next SetDataReader's data show up in provider lookups.
			_spellProvidersTmp = null;
		}


		public bool ContainsSpell(int spellId){
			return _spells.ContainsKey(spellId);
		}


		public Settings.Spell GetSpell(int spellId){
			if (!_spells.TryGetValue(spellId, out var spell)){
				Utils.Log.Logger.Error("DataHelperSpells GetSpell no spell " + spellId);
				return null;
			}
			return spell;
		}

		
		public Settings.PortalSpell GetPortalSpell(int spellId){
			if (!_portalSpells.TryGetValue(spellId, out var spell)){
				Utils.Log.Logger.Error("DataHelperSpells GetPortalSpell no spell " + spellId);
				return null;
			}
			return spell;
		}

		
		public Settings.CrusadeSpell GetCrusadeSpell(int spellId){
			if (!_crusadeSpells.TryGetValue(spellId, out var spell)){
				Utils.Log.Logger.Error("DataHelperSpells GetCrusadeSpell no spell " + spellId);
				return null;
			}
			return spell;
		}
		
		
		/// <summary>
		/// These ability lookups scan every value and return the first match in dictionary
		/// enumeration order, or null when none matches.
		/// </summary>
		public Settings.Spell GetSpellByAbilityId(int abilityId){
		    return _spells.GetValues().FirstOrDefault(spell => spell.AbilityId == abilityId);
		}
		
		
		public Settings.PortalSpell GetPortalSpellByAbilityId(int abilityId){
		    return _portalSpells.GetValues().FirstOrDefault(spell => spell.AbilityId == abilityId);
		}
		
		
		public Settings.CrusadeSpell GetCrusadeSpellByAbilityId(int abilityId){
		    return _crusadeSpells.GetValues().FirstOrDefault(spell => spell.AbilityId == abilityId);
		}
		

		/// <summary>
		/// Matches on the factory room id only, so spells for every grade of that room are
		/// returned. GetSpellForRoomArticle also requires the grade to match.
		/// </summary>
		public List<Settings.Spell> GetSpellsForProductionFactory(SpellFactoryRoom room){
			var spells = new List<Settings.Spell>();
			
			foreach (var spell in _spells.GetValues()){
				if (spell.FactoryRoomId == room.BaseArticle.Id){
					spells.Add(spell);
				}	
			}

			return spells;
		}

		
		public List<Settings.Spell> GetSpellsForUpgradeFactory(int articleId){
			var spells = new List<Settings.Spell>();
			
			foreach (var spell in _spells.GetValues()){
				if (spell.UpgradeRoomId == articleId){
					spells.Add(spell);
				}	
			}

			return spells;
		}


		public IList<Settings.Spell> GetSpellForRoomArticle(Settings.Room room){
			IList<Settings.Spell> forgeRooms = new List<Settings.Spell>();
			foreach (var spell in _spells.GetValues()){
				if (spell.FactoryRoomId == room.Id && spell.FactoryRoomGrade == room.Grade){
					forgeRooms.Add(spell);
				}
			}
			return forgeRooms;
		}

		
		/// <summary>
		/// The fake provider carries the id so that the comparer can place it among real providers.
		/// BinarySearch returns a negative index when nothing compares equal, which gives null.
		/// When several providers compare equal, any one of them may be returned.
		/// </summary>
		[CanBeNull]
		public ISpellProvider GetSpellProvider(int spellId){
			_fakeSpellProvider.SetId(spellId);
			
			var providers = SpellProviders;
			
			var index = providers.BinarySearch(_fakeSpellProvider, _spellProvidersComparer);
			return index < 0 ? null : providers[index];
		}
	}
}
