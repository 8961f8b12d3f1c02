/*
 * Looks up training-ads settings, either by trained stat or by ad placement name, in a repeated
 * list read from its section of the shared data reader. Each lookup scans the list in order and
 * returns the first match, so a duplicated stat or placement resolves to the earliest entry, and a
 * miss gives null, or false from HasTrainAdsSettings.
 */
using Sh.Settings;


namespace Sh
{
	public class DataHelperTrainingAds : IDataHelperElement
	{
		public DataHelperTrainingAds()
		{
			_data = MessagesReaderFactory.CreateForRepeated< TrainingAdsSettings >( TrainingAdsSettings.DefaultInstance, 746U );
		}

		public void SetDataReader(LazyCodedInputStreamReader reader)
		{
			_data.SetDataReader( reader );
		}

		public void Clear()
		{
			_data.Clear();
		}

		public bool HasTrainAdsSettings(UnitStat stat)
		{
			foreach ( TrainingAdsSettings trainingAdsSettings in _data.GetCollection() )
			{
				if ( trainingAdsSettings.TrainedStat == stat )
				{
					return true;
				}
			}
			return false;
		}

		public TrainingAdsSettings GetTrainAdsSettings(UnitStat stat)
		{
			foreach ( TrainingAdsSettings trainingAdsSettings in _data.GetCollection() )
			{
				if ( trainingAdsSettings.TrainedStat == stat )
				{
					return trainingAdsSettings;
				}
			}
			return null;
		}

		public TrainingAdsSettings GetTrainAdsSettingsByPlacement(string placement)
		{
			foreach ( TrainingAdsSettings trainingAdsSettings in _data.GetCollection() )
			{
				// String == compares ordinally, so placement names must match exactly, including
				// case.
				if ( trainingAdsSettings.AdsPlacement == placement )
				{
					return trainingAdsSettings;
				}
			}
			return null;
		}

		private readonly IMessagesCollection< TrainingAdsSettings > _data;
	}
}
