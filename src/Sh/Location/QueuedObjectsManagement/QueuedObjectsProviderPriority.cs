/*
 * A three-level ordering key for queue placement and the navigation bubble, compared level by
 * level with lower values first. Nested factories build the keys. For placement, festivals come
 * before units and units before the autoclicker. For the bubble, collections festivals come first
 * and start time is negated.
 */
namespace Sh.Location.QueuedObjectsManagement
{
	public struct QueuedObjectsProviderPriority
	{
		private readonly int _priority;
		private readonly int _secondPriority;
		private readonly int _thirdPriority;

		private QueuedObjectsProviderPriority(int priority, int secondPriority)
		{
			_priority = priority;
			_secondPriority = secondPriority;
			_thirdPriority = 0;
		}

		private QueuedObjectsProviderPriority(int priority, int secondPriority, int thirdPriority)
		{
			_priority = priority;
			_secondPriority = secondPriority;
			_thirdPriority = thirdPriority;
		}

		/// <summary>
		/// Returns the difference at the first level that differs, so a negative result puts a
		/// first. For example, levels (0,5,9) against (2,0,0) give -2.
		/// </summary>
		public static int Sort(QueuedObjectsProviderPriority a, QueuedObjectsProviderPriority b, object objectA, object objectB)
		{
			if (a._priority != b._priority)
			{
				return a._priority - b._priority;
			}

			if (a._secondPriority != b._secondPriority)
			{
				return a._secondPriority - b._secondPriority;
			}

			if (a._thirdPriority != b._thirdPriority)
			{
				return a._thirdPriority - b._thirdPriority;
			}

			return a.Equals(b) ? 0 : objectA.GetHashCode().CompareTo(objectB.GetHashCode());
		}

		public static class PlacementOnLocation
		{
			private const int FestivalValue = 0;
			private const int UnitsValue = 2;
			private const int AutoclickerValue = 3;

			public static QueuedObjectsProviderPriority CreateForFestival(int startTime, int festivalId)
			{
				// Start time is kept as is, so an earlier festival is placed before a later one,
				// and the id breaks ties.
				return new QueuedObjectsProviderPriority(FestivalValue, startTime, festivalId);
			}

			public static readonly QueuedObjectsProviderPriority Units = new QueuedObjectsProviderPriority(UnitsValue, 0);
			public static readonly QueuedObjectsProviderPriority Autoclicker = new QueuedObjectsProviderPriority(AutoclickerValue, 0);
		}

		public static class Bubble
		{
			private const int CollectionsFestivalValue = -1;
			private const int FestivalValue = 0;
			private const int UnitsValue = 2;

			public static QueuedObjectsProviderPriority CreateForFestival(int startTime, int festivalId)
			{
				// Start time is negated, so start times 100 and 200 become -100 and -200 and the
				// later festival wins the bubble.
				return new QueuedObjectsProviderPriority(FestivalValue, -startTime, festivalId);
			}
			
			public static QueuedObjectsProviderPriority CreateForCollectionsFestival(int startTime, int festivalId)
			{
				return new QueuedObjectsProviderPriority(CollectionsFestivalValue, -startTime, festivalId);
			}

			public static readonly QueuedObjectsProviderPriority Units = new QueuedObjectsProviderPriority(UnitsValue, 0);
		}
	}
}
