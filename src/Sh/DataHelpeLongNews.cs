/*
 * Holds the long news entries, read as a repeated message collection from a stream reader that is
 * set separately, and hands them out as a list.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
	/// <summary>
	/// Holds misc settings information<br/>
	/// Message file name: settings_long_news.data
	/// </summary>
	public class DataHelpeLongNews : IDataHelperElement
	{
		private readonly IMessagesCollection<LongNews> _data;

		public DataHelpeLongNews()
		{
			_data = MessagesReaderFactory.CreateForRepeated(LongNews.DefaultInstance, 978u);
		}

		public void SetDataReader(LazyCodedInputStreamReader reader)
		{
			_data.SetDataReader(reader);
		}

		public void Clear()
		{
			_data.Clear();
		}

		/// <summary>
		/// Each call builds a new list, so adding or removing items in it leaves the stored
		/// collection unchanged.
		/// </summary>
		public List<LongNews> GetAllNews()
		{
			return _data.GetCollection().ToList();
		}
	}
}
