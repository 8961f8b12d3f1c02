using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;

namespace Sh
{
	/// <summary>
	/// The player's achievements from the server's state and changes; a reached level's reward is
	/// taken into the session and the claim is sent to the server.
	/// </summary>
	public class AchievementsManager : IEnumerable<AchievementData>
	{
		public readonly LockableVoidEvent ChangedEvent = new LockableVoidEvent();

		public event Action<AchievementData> ClaimRewardEvent;

		private readonly List<AchievementData> _achievements = new List<AchievementData>();
		private bool _inited;

		public bool IsInited()
		{
			return _inited;
		}

		public void OnAchievementState(IEnumerable<AchievementEntry> entries)
		{
			_achievements.Clear();
			foreach (var entry in entries)
			{
				Put(entry);
			}

			_inited = true;
			ChangedEvent.Call();
		}

		public void OnAchievementChanges(IEnumerable<AchievementEntry> entries)
		{
			foreach (var entry in entries)
			{
				Put(entry);
			}

			ChangedEvent.Call();
		}

		private void Put(AchievementEntry entry)
		{
			var achievement = DataHelper.Achievements.GetAchievement(entry.Id);
			if (achievement == null)
			{
				return;
			}

			// An achievement already listed is updated in place: the dialog's list and panels hold it.
			var data = _achievements.FirstOrDefault(x => x.Id == entry.Id);
			if (data != null)
			{
				data.Entry = entry;
			}
			else
			{
				_achievements.Add(new AchievementData(achievement, entry, true));
			}
		}

		public AchievementData GetAchievement(int id)
		{
			return _achievements.FirstOrDefault(x => x.Id == id);
		}

		public int GetCountAvailableRewards()
		{
			return _achievements.Count(x => x.CanClaimReward());
		}

		/// <summary>
		/// Takes the reward of the next reached level: it goes into the session at once and the
		/// server is told.
		/// </summary>
		public void TryCollectActiveAchievementReward(AchievementData achievement)
		{
			if (achievement == null || !achievement.CanClaimReward())
			{
				return;
			}

			var levelInfo = achievement.GetRewardedLevelInfo();
			RewardsManager.GiveWithoutCheck(levelInfo.RewardsList);
			AchievementCommand.ClaimAchievementReward(achievement.Id);

			var entry = achievement.Entry;
			var claimed = new AchievementEntry(entry.Id, entry.Level, entry.Progress, entry.RewardedLevel + 1);
			Put(claimed);
			var updated = GetAchievement(entry.Id);
			if (ClaimRewardEvent != null)
			{
				ClaimRewardEvent(updated);
			}

			ChangedEvent.Call();
		}

		/// <summary>
		/// A checksum of ids, levels and progress, to tell whether the platform's copy is stale.
		/// </summary>
		public uint GetCrc32()
		{
			uint crc = 0xFFFFFFFF;
			foreach (var data in _achievements.OrderBy(x => x.Id))
			{
				foreach (var value in new[] { data.Id, data.Level, data.Progress })
				{
					for (int shift = 0; shift < 32; shift += 8)
					{
						crc ^= (uint) ((value >> shift) & 0xFF);
						for (int bit = 0; bit < 8; bit++)
						{
							crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
						}
					}
				}
			}

			return ~crc;
		}

		public IEnumerator<AchievementData> GetEnumerator()
		{
			return _achievements.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
