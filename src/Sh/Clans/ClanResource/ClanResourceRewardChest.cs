using Sh.Settings;
using UnityEngine;

namespace Sh.Clans.ClanResource
{
    /// <summary>
    /// A chest of the clan war reward track: the clan resources it needs and the chest it gives.
    /// </summary>
    public class ClanResourceRewardChest
    {
        private readonly ClanResourceRewardSettings.Types.RewardProgress _settings;

        public ClanResourceRewardChest(ClanResourceRewardSettings.Types.RewardProgress settings)
        {
            _settings = settings;
        }

        public int GetRequiredClanResources()
        {
            return _settings.RequiredClanResources;
        }

        public Sprite GetSprite()
        {
            return GetChest().GetIcon();
        }

        public string GetNameLid()
        {
            return GetChest().Name;
        }

        public RewardPack GetRewardPack()
        {
            return DataHelper.RewardPacks.GetRewardPack(GetChest().RewardPackId).RewardPack;
        }

        private Chest GetChest()
        {
            return DataHelper.Chests.GetChest(_settings.ChestId);
        }
    }
}
