namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The tutorials' state and assistants go to the session's tutorial manager; the reward of a
    /// finished step is given.
    /// </summary>
    public static class TutorialCommand
    {
        public static void ProcessTutorialState(BaseResponse response)
        {
            Main.Instance.Session.Tutorial.ProcessState(response.GetExtension(TutorialStateResponse.Cmd));
        }

        public static void ProcessTutorialStepReward(BaseResponse response)
        {
            RewardsManager.GiveWithoutCheck(response.GetExtension(RewardListResponse.Cmd).RewardsList);
        }

        public static void ProcessTutorialAssistantsState(BaseResponse response)
        {
            Main.Instance.Session.Tutorial.Assistants.SetState(response.GetExtension(TutorialAssistantsStateResponse.Cmd).AssistantsList);
        }
    }
}
