/*
 * Wraps one portal level for display. It is built either from a server level entry or from a bare
 * level number, and its rewards, background, mob images, food price and mob power come from
 * DataHelper.Portal for that level number. IsAvailable combines the stored server flag with the
 * controller's live battle availability, while IsOpened reads only the stored flag. Mob and boss
 * settings are looked up on first access and then cached.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Sh.Festivals;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Portal
{
    public class PortalLevel
    {
        private readonly int _level;

        private bool _isAvailable;

        private readonly string _backgroundSpriteName;
        private readonly IList<string> _mobSpriteNames;

        private List<string> _mobSprites;

        private readonly IList<int> _mobIdsList;
        private List<MobSettings> _mobs;
        private List<MobSettings> _bosses;

        private PortalLevel([NotNull] PortalResponse.Types.PortalLevelEntry data)
        {
            _level = data.Level;
            IsAvailable = data.IsAvailable;
            IsCompleted = data.IsCompleted;
            // The second argument is true while the level is not yet completed.
            DefaultRewards = DataHelper.Portal.GetLevelRewards(_level, !data.IsCompleted);
            CompletedCount = data.CompletedCount;
            _backgroundSpriteName = DataHelper.Portal.GetLevelBackgroundImage(_level);
            _mobSpriteNames = DataHelper.Portal.GetLevelRequiredMobImages(_level);
            // Mob ids come from the server entry and are resolved into settings lazily by
            // CreateMobsList.
            _mobIdsList = data.MobIdsList;
            Price = new ResourcesCollection(ResourceType.FOOD, DataHelper.Portal.GetLevelFoodPrice(_level));
            MobsPower = DataHelper.Portal.GetLevelMobsPower(_level);
        }

        /// <summary>
        /// Profile variant: marked available, with no default rewards and no mob ids, so MobsList
        /// is empty; bosses still come from the level data.
        /// </summary>
        [UsedImplicitly]
        private PortalLevel(int level)
        {
            _level = level;
            IsAvailable = true;
            DefaultRewards = new List<Reward>();
            CompletedCount = 0;
            _backgroundSpriteName = DataHelper.Portal.GetLevelBackgroundImage(_level);
            _mobSpriteNames = DataHelper.Portal.GetLevelRequiredMobImages(_level);
            _mobIdsList = new List<int>();
            Price = new ResourcesCollection(ResourceType.FOOD, DataHelper.Portal.GetLevelFoodPrice(_level));
            MobsPower = DataHelper.Portal.GetLevelMobsPower(_level);
        }

        public int Level
        {
            get { return _level; }
        }

        public string LevelNameLocalized
        {
            get { return Localization.Get("LID.Portal.Slot.Level", _level); }
        }

        public bool IsAvailable
        {
            // Needs both the stored flag and live battle availability, so an opened level stops
            // being available once the battles phase ends.
            get { return _isAvailable && Main.Instance.Session.TravelMap.Portal.IsBattlesAvailable(); }
            private set { _isAvailable = value; }
        }

        public bool IsCompleted { get; private set; }

        public bool IsOpened
        {
            // The stored flag alone, which lets GetLastAvailableLevel still find the level after
            // battles end.
            get { return _isAvailable; }
        }

        public int CompletedCount { get; private set; }

        private IList<Reward> DefaultRewards { get; set; }

        public IList<Reward> AdditionalRewards
        {
            get
            {
                // Festival extra rewards keyed by level number; a new empty list is returned when
                // there are none or the table is null.
                var temp = FestivalsAdditionalResources.AdditionalPortalRewards;
                if (temp != null && temp.ContainsKey(_level))
                {
                    return temp[_level];
                }

                return new List<Reward>();
            }
        }

        public IList<Reward> Rewards
        {
            // Only the default rewards; festival extras are exposed separately through
            // AdditionalRewards.
            get { return DefaultRewards; }
        }

        /// <summary>
        /// PortalController sets this on the highest level after sorting.
        /// </summary>
        public bool IsLastWave { get; set; }

        public string BackgroundSprite
        {
            get { return _backgroundSpriteName; }
        }

        public IEnumerable<string> RequiredMobSprites
        {
            get { return _mobSpriteNames; }
        }

        public ResourcesCollection Price { get; private set; }

        public List<MobSettings> MobsList
        {
            // Built on first read and reused for every later read.
            get { return _mobs ?? (_mobs = CreateMobsList()); }
        }

        private List<MobSettings> CreateMobsList()
        {
            var mobs = new List<MobSettings>();
            foreach (var mobId in _mobIdsList)
            {
                mobs.Add(DataHelper.GetMobSettings(mobId));
            }

            return mobs;
        }

        public List<MobSettings> BossesList
        {
            get { return _bosses ?? (_bosses = CreateBossesList()); }
        }

        private List<MobSettings> CreateBossesList()
        {
            var bosses = new List<MobSettings>();
            // Boss ids come from the static level data by number, not from the server entry.
            foreach (var mobId in DataHelper.Portal.GetLevelWavesBosses(_level))
            {
                bosses.Add(DataHelper.GetMobSettings(mobId));
            }

            return bosses;
        }

        public int MobsPower { get; private set; }

        public string GameObjectName
        {
            get { return string.Format("PortalLevel{0}", Level); }
        }

        [UsedImplicitly]
        public static PortalLevel CreateForPortal(PortalResponse.Types.PortalLevelEntry data)
        {
            return new PortalLevel(data);
        }

        [UsedImplicitly]
        public static PortalLevel CreateForProfile(int level)
        {
            return new PortalLevel(level);
        }

        public bool IsSame(PortalLevel another)
        {
            // Compares level numbers only, so instances built from different responses for the
            // same level count as the same.
            return another != null && another._level == _level;
        }
    }
}
