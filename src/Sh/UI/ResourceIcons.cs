/*
 * Resolves the sprite for a resource type in one of four styles: game, storage, quantity and
 * production. Each public getter first calls TryGetIconFromResourceManager, which returns a sprite
 * only for types flagged by IsResourceIconInResourceManager, looking it up in the shared icon set
 * by the resource description's Icon key. When that yields null, the getter falls back to the
 * serialized _resources list, matching an entry's Name against the same Icon key. The component
 * also clones the ResourceGenericView prefab under a given parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.UnityUI;
using UnityEngine;

namespace Sh.UI {
    public class ResourceIcons : MonoBehaviour {
        [Serializable]
        public struct ResourceIconInfo {
            public string Name;
            public Sprite GameResource;
            public Sprite StorageResource;
            public Sprite QuantityResource;
            public Sprite ProductionResource;
        }

        [SerializeField] private List<ResourceIconInfo> _resources;
        [SerializeField] private ResourceGenericView _resourceGenericView;

        private ResourceIconInfo GetAllResourceSprites(ResourceType resourceType) {
            return GetAllResourceSprites(DataHelper.GetResourceDescription(resourceType).Icon);
        }

        private ResourceIconInfo GetAllResourceSprites(string resourceIcon) {
            // The entry is a struct, so when nothing matches FirstOrDefault returns a default
            // entry whose sprites are all null rather than throwing; with duplicate names the
            // first entry wins.
            return _resources.FirstOrDefault((element) => element.Name == resourceIcon);
        }

        public Sprite GetGameResourceSprite(ResourceType resourceType) {
            return TryGetIconFromResourceManager(resourceType) ?? GetAllResourceSprites(resourceType).GameResource;
        }

        public Sprite GetStorageResourceSprite(ResourceType resourceType) {
            return TryGetIconFromResourceManager(resourceType) ?? GetAllResourceSprites(resourceType).StorageResource;
        }

        public Sprite GetQuantityResourceSprite(ResourceType resourceType) {
            // Tourney tickets skip both the flag check and the list and always use the shared
            // "tourneyTicket" icon.
            if (resourceType == ResourceType.TOURNEY_TICKET)
                return Main.Instance.ResourcesManager.Icons.Get("tourneyTicket");
            return TryGetIconFromResourceManager(resourceType) ?? GetAllResourceSprites(resourceType).QuantityResource;
        }

        public Sprite GetProductionResourceSprite(ResourceType resourceType) {
            return TryGetIconFromResourceManager(resourceType) ?? GetAllResourceSprites(resourceType).ProductionResource;
        }

        public Sprite GetHappinessIcon() {
            // Happiness is not a ResourceType here, so it is looked up directly by the key
            // "happiness" in the serialized list.
            return GetAllResourceSprites("happiness").GameResource;
        }

        private static Sprite TryGetIconFromResourceManager(ResourceType resourceType) {
            if (resourceType.IsResourceIconInResourceManager()) {
                return (Main.Instance.ResourcesManager.Icons.Get(
                    DataHelper.GetResourceDescription(resourceType).Icon));
            }
            return null;
        }

        public ResourceGenericView InsttantiateResourceGenericView(RectTransform parent) {
            // Passing false places the clone using its local layout values relative to parent
            // instead of keeping its world position.
            return Instantiate(_resourceGenericView, parent, false);
        }
    }
}
