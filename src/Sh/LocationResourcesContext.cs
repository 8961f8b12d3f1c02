/*
 * Forwards resource queries and changes to the current location's OurResources, so dialogs can use
 * one shared object instead of reaching into the location. A lazily created Instance serves
 * callers. IsOwnerResourceAvailable is virtual and here reads the location owner's capacities,
 * which a subclass can redirect.
 */
using System;
using Sh.LocationState;
using Sh.Settings;
using Sh.UnityUI;

namespace Sh
{
    public class LocationResourcesContext : ILocationResourcesContext
    {
        private static LocationResourcesContext _instance;
        /// <summary>
        /// Created on first read. It holds no location state of its own, and each call reads
        /// Game.Instance.Location when made.
        /// </summary>
        public static LocationResourcesContext Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LocationResourcesContext();
                }

                return _instance;
            }
        }
        
        public bool HasEnoughResource(ResourceType resType, int amount)
        {
            return Game.Instance.Location.OurResources.HasEnoughResource(resType, amount);
        }

        public bool HasEnoughResources(ResourcesCollection price)
        {
            return Game.Instance.Location.OurResources.HasEnoughResources(price);
        }

        public bool HasEnoughPlaceForAllResources(ResourcesCollection insufficient)
        {
            return Game.Instance.Location.OurResources.HasEnoughPlaceForAllResources(insufficient);
        }

        public ResourcesCollection GetInsufficientResources(ResourcesCollection price)
        {
            return Game.Instance.Location.OurResources.GetInsufficientResources(price);
        }

        public int GetResource(ResourceType resType)
        {
            return Game.Instance.Location.OurResources.Current[resType];
        }

        public void BuyResources(ResourcesCollection resources)
        {
            Game.Instance.Location.OurResources.BuyResources(resources);
        }

        public void DeltaResources(ResourcesCollection resources)
        {
            Game.Instance.Location.OurResources.DeltaResources(resources);
        }

        /// <summary>
        /// Dialogs are closed before the diamond shop state is entered, and the callback is then
        /// attached to the shop dialog through TryPerformActionOnActiveDialog.
        /// </summary>
        public void OpenShop(Action callback)
        {
            Main.Instance.GuiManager.CloseActiveDialogs();
            Game.Instance.Location.SetState(new MainStateShop(Settings.CategoryType.DIAMOND_CATEGORY));
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<ShopDialog>(dialog =>
            {
                dialog.AddCloseCallback(callback);
            });
        }

        /// <summary>
        /// True when the location owner's capacity for the type, read through Opt with default 0,
        /// is positive.
        /// </summary>
        public virtual bool IsOwnerResourceAvailable(ResourceType resType)
        {
            return Game.Instance.Location.LocationOwnerResources.Max.Opt(resType, 0) > 0;
        }
    }
}
