/*
 * Both handlers read the response's AchievementStateResponse extension and pass its list to the
 * session's Achievements; they differ only in whether the list is taken as the whole state or as
 * changes. The two senders wrap an achievement id in a typed request and send it without waiting
 * for a reply.
 */
namespace Sh.ServerInteraction
{
	/// <summary>
	/// The achievement requests the client sends, and the handlers that take the server's
	/// achievement state and changes into the session.
	/// </summary>
	public static class AchievementCommand
	{
		public static void ProcessAchievementState(BaseResponse response)
		{
			var state = response.GetExtension(AchievementStateResponse.Cmd);
			Main.Instance.Session.Achievements.OnAchievementState(state.AchievementsList);
		}

		public static void ProcessAchievementChanges(BaseResponse response)
		{
			var changes = response.GetExtension(AchievementStateResponse.Cmd);
			Main.Instance.Session.Achievements.OnAchievementChanges(changes.AchievementsList);
		}

		/// <summary>
		/// The progress value goes to the server as given, with no range check here.
		/// </summary>
		public static void SetAchievementProgress(int achievementId, int progress)
		{
			ServerConnector.Instance.Send(new ExtendedGameRequest<FireAchievementEventRequest>(BaseRequest.Types.Type.FIRE_ACHIEVEMENT_EVENT,
				FireAchievementEventRequest.Cmd, new FireAchievementEventRequest(achievementId, progress)));
		}

		public static void ClaimAchievementReward(int achievementId)
		{
			ServerConnector.Instance.Send(new ExtendedGameRequest<ClaimAchievementRewardRequest>(BaseRequest.Types.Type.CLAIM_ACHIEVEMENT_REWARD,
				ClaimAchievementRewardRequest.Cmd, new ClaimAchievementRewardRequest(achievementId)));
		}
	}
}
