/*
 * Serves trophy and pedestal definitions from one settings message read from its section of the
 * shared data reader, and every query reads the lists again from the wrapped message. Lookups
 * differ in how they treat a missing id: GetPedestalById throws, GetTrophyById logs a warning and
 * returns null, and TrophyExists answers false.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Pedestal = Sh.Settings.Pedestal;


namespace Sh.Data
{
	using Trophy = Sh.Settings.Trophy;


	public class DataHelperTrophy : IDataHelperElement
	{
		public DataHelperTrophy()
		{
			_data = MessagesReaderFactory.CreateForMessage< TrophySettings >( TrophySettings.DefaultInstance, 618U );
		}

		private IList< Trophy > Trophies
		{
			get
			{
				return _data.GetMessage().TrophiesList;
			}
		}

		private IList< Sh.Settings.Pedestal > Pedestals
		{
			get
			{
				return _data.GetMessage().PedestalsList;
			}
		}

		public void SetDataReader(LazyCodedInputStreamReader reader)
		{
			_data.SetDataReader( reader );
		}

		public void Clear()
		{
			_data.Clear();
		}

		public IList< Sh.Settings.Pedestal > GetPedestals()
		{
			return Pedestals;
		}

		public Sh.Settings.Pedestal GetPedestalById(int id)
		{
			// First throws InvalidOperationException when no pedestal has this id, so callers that
			// are unsure should search GetPedestals instead.
			return Pedestals.First( (Sh.Settings.Pedestal p) => p.Id == id );
		}

		public bool TrophyExists(int id)
		{
			return Trophies.Any( (Trophy t) => t.Id == id );
		}

		public Trophy GetTrophyById(int id)
		{
			Trophy trophy = Trophies.FirstOrDefault( (Trophy t) => t.Id == id );
			if ( trophy == null )
			{
				Sh.Utils.Log.Logger.WarningFormat( "DataHelperTrophy.GetTrophyById no trophy with id: {0}", new object[]
				{
					id
				} );
				return null;
			}
			return trophy;
		}

		public IList< Trophy > GetAllTrophies()
		{
			return Trophies;
		}

		public bool IsShieldPedestal(int pedestalId)
		{
			// Only the two listed ids count as shield pedestals; the answer is not read from the
			// settings data.
			return pedestalId == 2 || pedestalId == 6;
		}

		private readonly IMessageWrapper< TrophySettings > _data;
	}
}
