/*
 * Stateless checks on resource collections, shared by the location resource classes:
 * affordability, shortfall and free capacity.
 */
using System.Linq;
using Sh.Settings;

namespace Sh
{
    public static class LocationResourcesHelper
    {
        public static bool HasEnoughResources(ResourcesCollection currentResources, ResourcesCollection required)
        {
            return required.All(pair => HasEnoughResource(currentResources, pair.Key, pair.Value));
        }

        /// <summary>
        /// A type absent from currentResources never counts as enough, even for a required value of
        /// 0.
        /// </summary>
        public static bool HasEnoughResource(ResourcesCollection currentResources, ResourceType type, int value)
        {
            return currentResources.Contains(type) && currentResources[type] >= value;
        }

        /// <summary>
        /// Lists only what is short: price 100 with 60 held gives 40, and a type not held at all
        /// gives the full price. Covered types are left out, so an empty result means affordable.
        /// </summary>
        public static ResourcesCollection GetInsufficientResources(ResourcesCollection currentResources, ResourcesCollection price)
        {
            var insufficient = new ResourcesCollection();
            foreach (var kvp in price)
            {
                if (currentResources.Contains(kvp.Key))
                {
                    var lack = price[kvp.Key] - currentResources[kvp.Key];
                    if (lack > 0)
                    {
                        insufficient[kvp.Key] = lack;
                    }
                }
                else
                {
                    insufficient[kvp.Key] = kvp.Value;
                }
            }

            return insufficient;
        }

        /// <summary>
        /// Unlimited types always fit. Otherwise the free space is max minus current, so max 500,
        /// current 450 and adding 60 fails.
        /// </summary>
        public static bool HasEnoughPlaceForAllResources(ResourcesCollection current, ResourcesCollection max, ResourcesCollection resources)
        {
            foreach (var kvp in resources)
            {
                if (DataHelper.GetResourceDescription(kvp.Key).Unlimited)
                {
                    continue;
                }

                if (max[kvp.Key] - current[kvp.Key] < kvp.Value)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
