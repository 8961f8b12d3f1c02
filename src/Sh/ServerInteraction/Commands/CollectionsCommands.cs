namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The collections' harvest requests: a collection, a group quest's reward, the set's main
    /// reward. The client gives the rewards itself; the server keeps the state.
    /// </summary>
    public static class CollectionsCommands
    {
        public static void SendHarvestCollection(int collectionId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<HarvestCollectionRequest>(BaseRequest.Types.Type.HARVEST_COLLECTION_REWARD,
                HarvestCollectionRequest.Cmd, new HarvestCollectionRequest(collectionId)));
        }

        public static void SendCollectQuest(int questId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<HarvestCollectionGroupRewardRequest>(BaseRequest.Types.Type.HARVEST_COLLECTION_GROUP_REWARD,
                HarvestCollectionGroupRewardRequest.Cmd, new HarvestCollectionGroupRewardRequest(questId)));
        }

        public static void SendHarvestMainReward(int collectionSetId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<HarvestCollectionMainRewardRequest>(BaseRequest.Types.Type.HARVEST_COLLECTION_MAIN_REWARD,
                HarvestCollectionMainRewardRequest.Cmd, new HarvestCollectionMainRewardRequest(collectionSetId)));
        }
    }
}
