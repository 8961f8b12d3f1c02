using System;
using Sh.Settings;

namespace Sh
{
    /// <summary>
    /// The resources a purchase is checked against and paid from: the player's location or a
    /// crusade's own purse.
    /// </summary>
    public interface ILocationResourcesContext
    {
        bool HasEnoughResource(ResourceType resType, int amount);
        bool HasEnoughResources(ResourcesCollection price);
        bool HasEnoughPlaceForAllResources(ResourcesCollection insufficient);
        ResourcesCollection GetInsufficientResources(ResourcesCollection price);
        int GetResource(ResourceType resType);
        void BuyResources(ResourcesCollection resources);
        void DeltaResources(ResourcesCollection resources);
        void OpenShop(Action callback);
        bool IsOwnerResourceAvailable(ResourceType resType);
    }
}
