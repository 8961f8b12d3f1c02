/*
 * The handlers read quest answers and pass their fields to the location's quest manager: the full
 * state, the changes together with the expired quest ids, and a chapter's rewards. The requests
 * carry only an id, or nothing when the request type alone says what is asked. Chapter and daily
 * quest rewards are claimed with the same CLAIM_QUEST_REWARD request, and only the caller's entry
 * point differs.
 */
using Sh.Settings;

namespace Sh.ServerInteraction
{
	/// <summary>
	/// The quest requests the client sends, and the handlers that take the server's quest state
	/// and changes into the location's quest manager.
	/// </summary>
	public static class QuestCommand
	{
		public static void ProcessQuestState(BaseResponse response)
		{
			var state = response.GetExtension(QuestStateResponse.Cmd);
			// When the state has no chapter id, the manager gets a null chapter; otherwise the id
			// is looked up in the quest settings.
			Chapter chapter = state.HasChapterId ? DataHelper.Quests.GetChapter(state.ChapterId) : null;
			Game.Instance.Location.Quests.OnQuestState(chapter, state.ChapterRewardsList, state.QuestsList,
				state.QuestPointsChestProgress, state.DailyQuestsRefreshTime);
		}

		public static void ProcessQuestChangesResponse(BaseResponse response)
		{
			var changes = response.GetExtension(QuestChangesResponse.Cmd);
			Game.Instance.Location.Quests.OnQuestChanges(changes.QuestsList, changes.ExpiredQuestIdsList);
		}

		public static void ProcessChapterRewards(BaseResponse response)
		{
			var rewards = response.GetExtension(ChapterRewardsResponse.Cmd);
			Game.Instance.Location.Quests.ChapterQuests.OnChapterRewardsChanged(rewards.ChapterId, rewards.RewardsList);
		}

		public static void RequestQuestState()
		{
			// The empty request carries only its type.
			ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.GET_QUEST_STATE));
		}

		public static void ClaimChapterQuestReward(int questId)
		{
			// This sends the same request as ClaimDailyQuestReward.
			ClaimQuestReward(questId);
		}

		public static void ClaimDailyQuestReward(int questId)
		{
			ClaimQuestReward(questId);
		}

		private static void ClaimQuestReward(int questId)
		{
			ServerConnector.Instance.Send(new ExtendedGameRequest<ClaimQuestRewardRequest>(BaseRequest.Types.Type.CLAIM_QUEST_REWARD,
				ClaimQuestRewardRequest.Cmd, new ClaimQuestRewardRequest(questId)));
		}

		public static void ClaimChapterReward(int chapterId)
		{
			ServerConnector.Instance.Send(new ExtendedGameRequest<ClaimChapterRewardRequest>(BaseRequest.Types.Type.CLAIM_CHAPTER_REWARD,
				ClaimChapterRewardRequest.Cmd, new ClaimChapterRewardRequest(chapterId)));
		}

		public static void ClaimQuestPointsReward()
		{
			// No id is sent, because the request type alone names the quest points reward.
			ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.CLAIM_QUEST_POINTS_REWARD));
		}
	}
}
