using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Clans.ClanResource
{
    /// <summary>
    /// One reward of the previous period's chest, to be handed out to a clan member; the owner is
    /// set once it has been handed out.
    /// </summary>
    public class ClanResourceRewardElement
    {
        private readonly int _id;
        private readonly Reward _reward;

        public ClanResourceRewardElement(int id, Reward reward, Character owner)
        {
            _id = id;
            _reward = reward;
            Owner = owner;
        }

        public Character Owner { get; private set; }

        public int GetId()
        {
            return _id;
        }

        public Reward GetReward()
        {
            return _reward;
        }

        public bool HasOwner()
        {
            return Owner != null;
        }

        public void SetOwner(Character owner)
        {
            Owner = owner;
        }
    }
}
