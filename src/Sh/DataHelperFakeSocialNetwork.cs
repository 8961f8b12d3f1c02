/*
 * Reads two repeated settings lists through one shared reader: fake social characters, kept as a
 * plain collection returned whole, and fake wall posts, indexed by id. A wall post lookup with an
 * unknown id returns null without logging, unlike the diamond and festival shop lookups.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Sh.Settings;

namespace Sh
{
	public class DataHelperFakeSocialNetwork : IDataHelperElement
	{
		private readonly IMessagesCollection<FakeSocialCharacter> _characters;
		private readonly IMessagesDictionary<FakeWallpost> _wallposts;

		public DataHelperFakeSocialNetwork()
		{
			_characters = MessagesReaderFactory.CreateForRepeated(FakeSocialCharacter.DefaultInstance, 490u);
			_wallposts = MessagesReaderFactory.CreateForRepeatedWithId(FakeWallpost.DefaultInstance, 498u);
		}

		public void SetDataReader([NotNull] LazyCodedInputStreamReader reader)
		{
			_characters.SetDataReader(reader);
			_wallposts.SetDataReader(reader);
		}

		public void Clear()
		{
			_characters.Clear();
			_wallposts.Clear();
		}

		public IList<FakeSocialCharacter> GetAllCharacters()
		{
			return _characters.GetCollection();
		}

		public FakeWallpost GetWallpostById(int id)
		{
			FakeWallpost wallpost;
			return _wallposts.TryGetValue(id, out wallpost) ? wallpost : null;
		}
	}
}
