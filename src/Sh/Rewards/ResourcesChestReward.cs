/*
 * Wraps one resource amount for chest displays. It keeps only the resource type and a range,
 * merges with amounts of the same type and labels its view with the localized resource name.
 * Unlike the single-line rewards, it supplies a ranged slot builder that shows the type's quantity
 * sprite.
 */
namespace Sh.Rewards
{
    using Settings;
    using UnityEngine;
    using UnityUI;
    using static Settings.Resources.Types;

    /// <summary>
    /// An amount of one resource a chest gives; amounts of the same resource merge.
    /// </summary>
    public class ResourcesChestReward : BaseChestReward
    {
        private readonly ResourceType _type;

        public ResourcesChestReward(ResourceValue resource)
        {
            _type = resource.Type;
            range = new Range(resource.Value);
        }

        /// <summary>
        /// Used by Clone to carry a range as it stands, rather than rebuilding it from a
        /// ResourceValue.
        /// </summary>
        private ResourcesChestReward(ResourceType type, Range range)
        {
            _type = type;
            this.range = range;
        }

        public ResourceType GetResourceType()
        {
            return _type;
        }

        public override BaseChestReward Clone()
        {
            return new ResourcesChestReward(_type, range);
        }

        public override bool CanMerge(BaseChestReward other)
        {
            var resources = other as ResourcesChestReward;
            return base.CanMerge(other) && resources != null && resources._type == _type;
        }

        public override Reward.Types.Type GetRewardType()
        {
            return Reward.Types.Type.RESOURCES_REWARD;
        }

        public override GameObject CreateView(GameObject prefab, bool optional)
        {
            GameObject go = Object.Instantiate(prefab);
            var view = go.GetComponent<ChestRewardWithText>();
            if (view != null)
            {
                var description = DataHelper.GetResourceDescription(_type);
                // Without a resource description, the enum name of the type is shown instead.
                view.Init(string.Format("{0} {1}", range.ToDisplayString(), description != null ? Localization.Get(description.Name) : _type.ToString()));
            }

            return go;
        }

        /// <summary>
        /// Resources come first, in the order of their types.
        /// </summary>
        public override int GetSortWeight()
        {
            // A type with enum value 0 weighs 20000 and one with value 5 weighs 19995, so lower
            // type values weigh more.
            return 20000 - (int) _type;
        }

        public override int GetCrusadeSortWeight()
        {
            return GetSortWeight();
        }

        protected override BaseRangedRewardBuilder CreateRangedBuilder()
        {
            return new Builder(_type, range);
        }

        public override bool ShouldBeSingleLineInChest()
        {
            return false;
        }

        /// <summary>
        /// Builds a ranged slot for this reward's type and range, passing RESOURCES_REWARD and the
        /// range's From and To to the base builder.
        /// </summary>
        private class Builder : BaseRangedRewardBuilder
        {
            private readonly ResourceType _type;

            public Builder(ResourceType type, Range range) : base(Reward.Types.Type.RESOURCES_REWARD, range.From, range.To)
            {
                _type = type;
            }

            public override void Build(BaseRewardSlot slot)
            {
                // The base setup runs first, then the slot gets the resource's quantity sprite as
                // its icon.
                base.Build(slot);
                slot.SetIcon(Main.Instance.SpriteStorages.ResourceIcons.GetQuantityResourceSprite(_type));
            }
        }
    }
}
