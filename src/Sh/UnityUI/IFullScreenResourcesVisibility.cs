/*
 * Decides per resource type whether a full-screen resources panel shows that bar. Two stateless
 * shared instances cover the cases: one shows every type, the other only food and diamonds.
 */
using Sh.Settings;

namespace Sh.UnityUI
{
    /// <summary>
    /// Which resource bars a full-screen resources panel shows.
    /// </summary>
    public interface IFullScreenResourcesVisibility
    {
        bool IsVisible(ResourceType type);
    }

    public class AllResourcesVisibility : IFullScreenResourcesVisibility
    {
        public static readonly AllResourcesVisibility Instance = new AllResourcesVisibility();

        public bool IsVisible(ResourceType type)
        {
            return true;
        }
    }

    public class FoodAndDiamondsResourcesVisibility : IFullScreenResourcesVisibility
    {
        public static readonly FoodAndDiamondsResourcesVisibility Instance = new FoodAndDiamondsResourcesVisibility();

        public bool IsVisible(ResourceType type)
        {
            // Every other type returns false.
            return type == ResourceType.FOOD || type == ResourceType.DIAMOND;
        }
    }
}
