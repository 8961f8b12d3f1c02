/*
 * Holds the repeated diamond settings keyed by id and serves them as a full list or by id. An
 * unknown id is logged as an error and yields null. DataHelperFestivals resolves diamond goods
 * through GetDiamond.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
	public class DataHelperDiamonds : IDataHelperElement
	{
		private readonly IMessagesDictionary<Diamond> _data;

		public DataHelperDiamonds()
		{
			_data = MessagesReaderFactory.CreateForRepeatedWithId(Diamond.DefaultInstance,
				298u);
		}

		public void SetDataReader([NotNull] LazyCodedInputStreamReader reader)
		{
			_data.SetDataReader(reader);
		}

		public void Clear()
		{
			_data.Clear();
		}

		public IList<Diamond> GetDiamondsList()
		{
			return _data.GetValues();
		}

		public Diamond GetDiamond(int id)
		{
			Diamond diamond;
			if (!_data.TryGetValue(id, out diamond))
			{
				Logger.Error("No diamond " + id);
				return null;
			}
			return diamond;
		}
	}
}
