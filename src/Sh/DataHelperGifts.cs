using JetBrains.Annotations;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
	/// <summary>
	/// Wraps friend gift settings: per-throne gifts and reward chests, plus daily take and send
	/// limits.
	/// </summary>
	public class DataHelperGifts : IDataHelperElement
	{
		private readonly IMessageWrapper<FriendsGiftsSettings> _data;

		public DataHelperGifts()
		{
			_data = MessagesReaderFactory.CreateForMessage(FriendsGiftsSettings.DefaultInstance, 338u);
		}

		public void SetDataReader([NotNull] LazyCodedInputStreamReader reader)
		{
			_data.SetDataReader(reader);
		}

		public void Clear()
		{
			_data.Clear();
		}

		/// <summary>
		/// Возвращает количество ресурсов или камней, которые будут выдаваться в подарок для указанного уровня тронного зала.
		/// </summary>
		public Settings.Resources GetGiftForThroneRoom(int throneRoomLevel)
		{
			// The first entry matching the throne level wins. An unknown level gives null with no
			// log.
			foreach (FriendsGiftsByLevel friendsGiftsBy in _data.GetMessage().GiftsList)
			{
				if (friendsGiftsBy.ThroneLevel == throneRoomLevel)
				{
					return friendsGiftsBy.Resources;
				}
			}
			return null;
		}

		/// <summary>
		/// Возвращает лимит по количеству подарков в сутки, которые можно взять от друзей.
		/// </summary>
		public int GetTakeGiftsLimit()
		{
			return _data.GetMessage().TakeGiftsLimit;
		}

		/// <summary>
		/// Возвращает лимит по количеству подарков в сутки, которые можно отправить друзьям.
		/// </summary>
		public int GetDefaultSentGiftsLimit()
		{
			return _data.GetMessage().SentGiftsLimit;
		}

		/// <summary>
		/// Возвращает лимит по количеству подарков в сутки, которые можно отправить друзьям после передобавления. Используется для того, чтобы игрок не обошёл лимит, просто удалив друга и добавив его заново.
		/// </summary>
		public int GetSentGiftsLimitForReward()
		{
			return _data.GetMessage().SentGiftsLimitForReward;
		}
		
		/// <summary>
		/// An unknown throne level logs and returns 0 as the chest id.
		/// </summary>
		public int GetRewardChestId(int throneRoomLevel)
		{
			foreach (FriendsGiftsByLevel friendsGiftsBy in _data.GetMessage().GiftsList)
			{
				if (friendsGiftsBy.ThroneLevel == throneRoomLevel)
				{
					return friendsGiftsBy.SentRewardChest;
				}
			}

			Logger.Error($"GetRewardChestId: can't find chest for throne level {throneRoomLevel}");
			return 0;
		}
	}
}
