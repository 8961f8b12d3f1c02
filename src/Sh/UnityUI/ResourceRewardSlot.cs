using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// A tile of one resource kind whose amount can be changed after it is built (a multiplier
    /// moves part of it to its own tile).
    /// </summary>
    public class ResourceRewardSlot : BaseRewardSlot
    {
        private ResourceType _type;
        private int _value;

        public void Init(ResourceType type, int value)
        {
            _type = type;
            SetResourceValue(value);
        }

        public ResourceType GetResourceType()
        {
            return _type;
        }

        public int GetResourceValue()
        {
            return _value;
        }

        public void SetResourceValue(int value)
        {
            _value = value;
            SetCount(StringUtils.FormatInt(value));
        }

        /// <summary>
        /// Shows the named icon instead of the resource's own.
        /// </summary>
        public void LoadCustomIcon(string iconName)
        {
            SetIcon(Main.Instance.ResourcesManager.Icons.Get(iconName));
        }
    }
}
