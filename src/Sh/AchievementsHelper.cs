/*
 * Pushes the session's achievement progress to a native Android Java class, and opens the
 * platform's achievements, quests and leaderboard screens. A sync runs only when three things
 * hold: achievements have changed, a device-account game ID has arrived and a castle game ID equal
 * to it has arrived. Init wires these IDs to command events, and each update retries the sync.
 * Before sending, a CRC of the achievements is compared with the one stored per account, so
 * unchanged data is skipped. Changed data is turned into two pipe-separated strings: one of fully
 * unlocked IDs and one of "id:percent" pairs.
 */
using System;
using System.Text;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using UnityEngine;

namespace Sh
{
	public class AchievementsHelper : MonoBehaviour
	{
		static bool _achievementChanged;

		static int _deviceAccountGameId;
		static int _castleGameId;

		/// <summary>
		/// Created on first use through AchievementsAndroid.
		/// </summary>
		static AndroidJavaClass _achievementsAndroid;
		
		static AndroidJavaClass AchievementsAndroid
		{
			get { return _achievementsAndroid ?? (_achievementsAndroid = new AndroidJavaClass("com.my.hustlecastle.Achievements")); }
		}

		static void AndroidCallOpenAchievements()
		{
			AchievementsAndroid.CallStatic("openAchievements");
		}

		static void AndroidCallOpenQuests()
		{
			AchievementsAndroid.CallStatic("openQuests");
		}

		static void AndroidCallOpenLeaderBoards()
		{
			AchievementsAndroid.CallStatic("openLeaderboards");
		}

		static void SetAchievementsProgress(StringBuilder simpleAchievements, StringBuilder progressAchievements)
		{
			// A null builder counts as empty, so a missing category sends nothing.
			int simpleLen = simpleAchievements == null ? 0 : simpleAchievements.Length;
			int progressLen = progressAchievements == null ? 0 : progressAchievements.Length;
			// When both categories have data they go in one combined call; otherwise at most one
			// call per non-empty category.
			if (simpleLen > 0 && progressLen > 0)
			{
				AchievementsAndroid.CallStatic("unlockAchievementsAndSetProgress", simpleAchievements.ToString(), progressAchievements.ToString());
				return;
			}
			if (simpleLen > 0)
			{
				AchievementsAndroid.CallStatic("unlockAchievements", simpleAchievements.ToString());
			}
			if (progressLen > 0)
			{
				AchievementsAndroid.CallStatic("setAchievementsProgress", progressAchievements.ToString());
			}
		}			

		public static void ResetAchievements()
		{
			// Only shows a message; nothing is reset.
			Main.Instance.GuiManager.ShowMessage("Reset only available in NOT_FOR_RELEASE on iOS/Android.");
		}

		public static void OpenAchievements()
		{
			AndroidCallOpenAchievements();
		}

		public static void OpenQuests()
		{
			AndroidCallOpenQuests();
		}

		public static void OpenLeaderboards()
		{
			AndroidCallOpenLeaderBoards();
		}

		static void TrySynchronizeAchievements()
		{
			// Both IDs must be equal and nonzero: with device 42 and castle 42 it syncs, but with
			// 42 and 7 the flag stays set, so a later ID update can still trigger the sync.
			if (_achievementChanged && _deviceAccountGameId != 0 && _deviceAccountGameId == _castleGameId)
			{
				// Cleared before syncing; if the session or achievements manager is missing, the
				// change is dropped rather than retried.
				_achievementChanged = false;
				SynchronizeAchievements();
			}
		}

		public static void AchievementsChanged()
		{
			_achievementChanged = true;
			TrySynchronizeAchievements();
		}

		static void DeviceAccountGameIdUpdated(int gameId)
		{
			_deviceAccountGameId = gameId;
			TrySynchronizeAchievements();
		}

		static void RealGameIdUpdated(int gameId)
		{			
			_castleGameId = gameId;
			TrySynchronizeAchievements();
		}

		public static void Init()
		{
			// Both sources of the device-account game ID feed the same handler.
			CheckAccountsCommand.OnDeviceAccountGameId += DeviceAccountGameIdUpdated;
			AuthorizationDelegate.OnDeviceAccountGameId += DeviceAccountGameIdUpdated;
			AuthorizeCommand.OnGameIdSet += RealGameIdUpdated;
		}

		static void SynchronizeAchievements()
		{
			if (Main.Instance.Session == null)
			{
				return;
			}

			AchievementsManager achievementsManager = Main.Instance.Session.Achievements;
			if (achievementsManager == null)
				return;

			// try get saved crc checksum
			int savedCheckSum = SharedData.AccountDependent.LoadInt("achievementsCrc", 0);

			// prepare data - achievments
			int achievementCheckSum = (int)achievementsManager.GetCrc32();
			// A stored value of 0 means no CRC has been saved yet, so the sync always proceeds.
			if (savedCheckSum != 0)
			{
				if (achievementCheckSum == savedCheckSum)
				{
					return;
				}
			}

			// The new CRC is stored only after the native call has been made.
			SynchronizeAndroidAchievements(achievementsManager);
					
			// save updated data in mode
			SharedData.AccountDependent.SaveInt("achievementsCrc", achievementCheckSum);
		}

		static void SynchronizeAndroidAchievements(AchievementsManager achievements)
		{
			StringBuilder newAchievementsSimple = null;
			StringBuilder newAchievementsProgress = null;
			foreach (AchievementData achievementData in achievements)
			{
				Achievement achievement = DataHelper.Achievements.GetAchievement(achievementData.Id);
				if (achievement == null)
					continue;
						
				foreach (Achievement.Types.LevelInfo levelInfo in achievement.LevelsList)
				{
					// Levels without a store ID are skipped entirely.
					if (string.IsNullOrEmpty(levelInfo.GooglePlayId))
						continue;

					// Boolean achievements are unlocked only when progress equals the level limit
					// exactly; each one adds "id|".
					if (achievement.HasBooleanProgress && achievement.BooleanProgress)
					{
						if (achievementData.Progress == levelInfo.Limit)
						{
							if (newAchievementsSimple == null)
								newAchievementsSimple = new StringBuilder();
										
							newAchievementsSimple.Append(levelInfo.GooglePlayId).Append('|');
						}
					}
					else
					{
						// Progress is sent as a whole percentage: progress 30 with limit 120 gives
						// 30*100/120 = 25, appended as "id:25|".
						if (newAchievementsProgress == null)
							newAchievementsProgress = new StringBuilder();

						// Note: GPS/GC ignores incremental achievments updates
						int achievementPercent = achievementData.Progress * 100 / levelInfo.Limit;
						newAchievementsProgress.Append(levelInfo.GooglePlayId).Append(':').Append(achievementPercent).Append('|');
					}
				}
			}

			// Removes the trailing separator, turning "a|b|" into "a|b".
			if (newAchievementsSimple != null && newAchievementsSimple.Length > 0)
				--newAchievementsSimple.Length;
			if (newAchievementsProgress != null && newAchievementsProgress.Length > 0)
				--newAchievementsProgress.Length;
			SetAchievementsProgress(newAchievementsSimple, newAchievementsProgress);
		}
	}
}
