using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sh.Settings;

namespace Sh
{
    /// <summary>
    /// Kinds of resource types: gem dusts and gem scrolls (each in Rarity order, COMMON to
    /// LEGENDARY), and the types whose icons the resource manager holds instead of the
    /// serialized sprite list of ResourceIcons.
    /// </summary>
    public static class ResourceTypeExtensions
    {
        private static readonly ReadOnlyCollection<ResourceType> GemDusts = new ReadOnlyCollection<ResourceType>(new[]
        {
            ResourceType.GEM_DUST_COMMON, ResourceType.GEM_DUST_UNCOMMON, ResourceType.GEM_DUST_RARE,
            ResourceType.GEM_DUST_EPIC, ResourceType.GEM_DUST_LEGENDARY
        });

        private static readonly ReadOnlyCollection<ResourceType> GemScrolls = new ReadOnlyCollection<ResourceType>(new[]
        {
            ResourceType.GEM_SCROLL_COMMON, ResourceType.GEM_SCROLL_UNCOMMON, ResourceType.GEM_SCROLL_RARE,
            ResourceType.GEM_SCROLL_EPIC, ResourceType.GEM_SCROLL_LEGENDARY
        });

        public static IList<ResourceType> GetGemDustsCollection()
        {
            return GemDusts;
        }

        public static IList<ResourceType> GetGemScrollsCollection()
        {
            return GemScrolls;
        }

        public static bool IsGemDust(this ResourceType type)
        {
            return GemDusts.Contains(type);
        }

        public static bool IsGemScroll(this ResourceType type)
        {
            return GemScrolls.Contains(type);
        }

        /// <summary>
        /// The resources that came after the tourney ones (gem dusts and scrolls, event coins...)
        /// keep their icon in the resource manager under their description's icon name.
        /// </summary>
        public static bool IsResourceIconInResourceManager(this ResourceType type)
        {
            return type >= ResourceType.GEM_DUST_COMMON;
        }

        /// <summary>
        /// The quantity sprite of such a type is its plain icon from the resource manager, not a
        /// drawn pile, so views show it larger.
        /// </summary>
        public static bool HasIncreasedQuantityResourceSprite(this ResourceType type)
        {
            return type.IsResourceIconInResourceManager();
        }
    }
}
