/*
 * Tracks one side's resources in a location: current amounts, capacities (Max) and an optional
 * safe deposit. One of the three Init methods runs first and sets whether this is a visit and
 * whether the amounts belong to the location owner. Those flags decide whether RecountRooms
 * rebuilds Max from the rooms' storages and whether RedistributeResources writes the amounts out
 * to storage rooms and the throne. DeltaResources is the usual write path: it clamps to Max,
 * redistributes, updates the deposit and raises OnResourceChanged.
 */
using System;
using System.Linq;
using Sh.LocationState;
using Sh.Rooms;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.LocationObjectsElements;

namespace Sh
{
    public class LocationResourcesCollection : IResourcesSource
    {
        public delegate void ResourceChangedDelegate(ResourceType resource);

        public event ResourceChangedDelegate OnResourceChanged;
        
        /// <summary>
        /// Set only by Init. Until then RecountRooms updates Max silently, with no events and no
        /// redistribution.
        /// </summary>
        bool _inited;
        bool _isVisit;
        bool _isLocationOwnerResources;
        public ResourcesCollection Current { get; private set; }
        public ResourcesCollection Max { get; private set; }

        public ResourcesCollection SafeDeposit { get; private set; }

        /// <summary>
        /// Unlimited types get Max int.MaxValue, so DeltaResources never clamps them and every loop
        /// over Max covers them before any room is counted.
        /// </summary>
        public LocationResourcesCollection()
        {
            Current = new ResourcesCollection();
            Max = new ResourcesCollection();

            var unlimited = DataHelper.GetAllResourcesDescription().Where(a => a.Unlimited);
            foreach (var resource in unlimited)
            {
                Max[resource.Type] = int.MaxValue;
            }
        }

        /// <summary>
        /// Visit init for the visitor's own amounts. Max comes from the given data, and zero
        /// entries are skipped so they can't overwrite an existing cap. Current gets one entry per
        /// Max key, 0 where the data lacks it. Storage rooms are untouched because these aren't the
        /// owner's amounts.
        /// </summary>
        public void InitOurResourcesInVisit(Settings.Resources current, Settings.Resources max)
        {
            _isVisit = true;
            _isLocationOwnerResources = false;
            foreach (var resMax in max.ValuesList)
            {
                if (resMax.Value == 0)
                {
                    continue;
                }
                
                Max[resMax.Type] = resMax.Value;
            }
            
            var currentDict = ResourcesCollection.CreateFromData(current);
            
            foreach (var resMax in Max)
            {
                Current[resMax.Key] = currentDict.Contains(resMax.Key) ? currentDict[resMax.Key] : 0;
            }
        }

        /// <summary>
        /// Home init. Amounts are written into the rooms' storages, and SafeDeposit is kept for
        /// ChangeDeposit. RecountRooms stays active because _isVisit is false.
        /// </summary>
        public void InitOurResourcesInOurLocation(ResourcesCollection current, ResourcesCollection safeDeposit)
        {
            _isVisit = false;
            _isLocationOwnerResources = true;
            Init(current);
            SafeDeposit = safeDeposit;
        }

        /// <summary>
        /// The visited owner's amounts fill the rooms' storages, but with _isVisit set RecountRooms
        /// returns early and leaves Max as it is.
        /// </summary>
        public void InitForeignResourcesInVisitedLocation(ResourcesCollection current)
        {
            _isVisit = true;
            _isLocationOwnerResources = true;
            Init(current);
        }

        /// <summary>
        /// Copies only types that already have a Max entry, using 0 where current lacks one, so
        /// types in current without a Max are dropped. Each type is redistributed before _inited is
        /// set.
        /// </summary>
        private void Init(ResourcesCollection current)
        {
            foreach (var kvp in Max)
            {
                Current[kvp.Key] = current.Contains(kvp.Key) ? current[kvp.Key] : 0;
                RedistributeResources(kvp.Key);
            }

            _inited = true;
        }

        /// <summary>
        /// Spreads Current[type] over the storage rooms holding this type, in list order, each
        /// taking up to its capacity; the remainder goes to the throne. Example: Current 250 with
        /// two stores of 100 gives 100, 100 and 50 to the throne, while Current 150 leaves the
        /// throne 0. Does nothing unless these are the owner's amounts.
        /// </summary>
        private void RedistributeResources(ResourceType type)
        {
            if (!_isLocationOwnerResources)
            {
                return;
            }
            
            //Заполняем сторы
                
            var stores = Game.Instance.Location.Rooms.FindAll(room =>
                    room.Room.Type == Room.Types.Type.STORAGE && room.GetTreasureStorage().GetCapacity().Contains(type));

            var addValue = Current[type];
            foreach (var storage in stores)
            {
                var ts = storage.GetTreasureStorage();
                // With addValue 0 the negative branch yields Max(0, -stored), which is 0 for a
                // non-negative stored value, so the later stores are written 0.
                var finalChange = addValue > 0 ? 
                    Math.Min(ts.GetCapacityByType(type), addValue) : 
                    Math.Max(addValue, -ts.GetCurrentValueByType(type));
                ts.SetCurrentValue(type, finalChange);
                addValue -= finalChange;

                if (addValue == 0)
                {
                    continue;
                }
            }

            //Остаток идет на трон
            if (stores.Count == 0 || addValue > 0 || addValue < 0)
            {
                // Either branch gives the throne the leftover, which is exactly 0 whenever the
                // else branch runs.
                var ts = Game.Instance.Location.Rooms.Find(room => room.Room.Type == Room.Types.Type.THRONE)
                    .GetTreasureStorage();
                
                ts.SetCurrentValue(type, addValue);
            }
            else
            {
                Game.Instance.Location.Rooms.Find(room => room.Room.Type == Room.Types.Type.THRONE)
                    .GetTreasureStorage().SetCurrentValue(type, 0);
            }
        }

        /// <summary>
        /// Rebuilds Max as the summed storage capacity of every room with a treasure storage,
        /// skipping rooms still in CONSTRUCT with time left. Types that gain capacity get a zero
        /// Current entry. Only changed caps are written, and after Init each change raises
        /// OnResourceChanged and redistributes. A type no room offers any more keeps its old Max.
        /// The whole method is skipped during visits.
        /// </summary>
        public void RecountRooms()
        {
            if (_isVisit)
            {
                return;
            }

            var resourcesMax = new ResourcesCollection();
            
            foreach (var room in Game.Instance.Location.Rooms)
            {
                var treasureStorage = room.GetTreasureStorage();
                if (treasureStorage == null)
                {
                    continue;
                }

                var buildStateHolder = room.GetBuildState();
                if (buildStateHolder && 
                    buildStateHolder.GetBuildType() == ServerInteraction.RoomEntry.Types.BuildType.CONSTRUCT &&
                    buildStateHolder.SecondsLeft() > 0)
                {
                    continue;
                }

                foreach (var kvp in treasureStorage.GetCapacity())
                {
                    if (!Current.Contains(kvp.Key))
                    {
                        Current[kvp.Key] = 0;
                    }
                }

                resourcesMax += treasureStorage.GetCapacity();
            }

            foreach (var kvp in resourcesMax)
            {
                if (Max.Contains(kvp.Key) && Max[kvp.Key] == kvp.Value)
                {
                    continue;
                }

                Max[kvp.Key] = kvp.Value;
                
                if (_inited)
                {
                    OnResourceChanged?.Invoke(kvp.Key);
                    RedistributeResources(kvp.Key);
                }
            }
        }

        /// <summary>
        /// Replaces the Current collection by reference, with no redistribution or clamping, then
        /// raises OnResourceChanged once per Max type.
        /// </summary>
        public void SetCurrentResources(ResourcesCollection current)
        {
            Current = current;
            foreach (var kvp in Max)
            {
                OnResourceChanged?.Invoke(kvp.Key);
            }
        }

        /// <summary>
        /// Clamps the change to the free space: Max 500, current 480 and value +50 give +20. A
        /// result below zero is floored, so current 30 with value -50 ends at 0. A type without a
        /// Max entry has cap 0 and can't be raised. A zero delta returns with no event.
        /// </summary>
        public void DeltaResources(ResourceType resourceType, int value)
        {
            if (value == 0)
            {
                return;
            }

            var maxValue = GetMaxResourceValue(resourceType);

            var curValue = Current.Contains(resourceType) ? Current[resourceType] : 0;
            
            var deltaValue = Math.Min(value, maxValue - curValue);
            if (deltaValue == 0)
            {
                return;
            }
            
            Current[resourceType] = curValue + deltaValue;
            if (Current[resourceType] < 0)
            {
                Current[resourceType] = 0;
            }
            
            RedistributeResources(resourceType);
            // The deposit gets the requested value, not the clamped delta.
            ChangeDeposit(resourceType, value);
            OnResourceChanged?.Invoke(resourceType);
        }

        /// <summary>
        /// Runs only when SafeDeposit was set by the home init and the safe feature is on. A gain
        /// adds a coefficient share of value, capped at Max times another coefficient. For example,
        /// Max 1000 with cap 0.2 gives a ceiling of 200, and a deposit of 190 with value 100 at 0.5
        /// gives 50, cut to 10. A loss trims the deposit to Current.
        /// </summary>
        private void ChangeDeposit(ResourceType resourceType, int value)
        {
            if (SafeDeposit == null)
            {
                return;
            }

            if (!Main.Instance.Session.Features.HasFeature(LocationFeature.Types.FeatureType.LOCATION_RESOURCES_SAFE))
            {
                return;
            }

            var safeFeature = Main.Instance.Session.Features.GetFeature<LocationResourcesSafeFeatureIntegrator>(LocationFeature.Types.FeatureType.LOCATION_RESOURCES_SAFE);
            var maxDeposit = (int) (Max[resourceType] * safeFeature.GetMaxCapacityCoefficient(resourceType));
            if (value > 0)
            {
                var collectValue = (int)(value * safeFeature.GetCollectResourceCoefficient(resourceType));
                collectValue = Math.Min(maxDeposit - SafeDeposit[resourceType], collectValue);
                collectValue = Math.Max(0, collectValue);
                SafeDeposit[resourceType] = SafeDeposit[resourceType] + collectValue;
            }
            else
            {
                SafeDeposit[resourceType] = Math.Min(Current[resourceType], SafeDeposit[resourceType]);
            }
        }

        public void DeltaResources(ResourcesCollection resources)
        {
            foreach (var pair in resources)
            {
                DeltaResources(pair.Key, pair.Value);
            }
        }

        private int GetMaxResourceValue(ResourceType resourceType)
        {
            return Max.Contains(resourceType) ? Max[resourceType] : 0;
        }

        /// <summary>
        /// Prices the purchase by the session owner's throne room grade and sends the request. It
        /// then applies the resources and the diamond cost locally without waiting for a reply, and
        /// DeltaResources still clamps the gain to Max.
        /// </summary>
        public void BuyResources(ResourcesCollection resources)
        {
            var diamondsCount = MoneyUtils.GetDiamondsToBuyResources(resources, Main.Instance.Session.Owner.ThroneRoomGrade);
            ServerInteraction.ServerConnector.Instance.Send(new ServerInteraction.ExtendedGameRequest<ServerInteraction.BuyResourcesRequest>(ServerInteraction.BaseRequest.Types.Type.BUY_RESOURCES, 
                ServerInteraction.BuyResourcesRequest.Cmd, 
                new ServerInteraction.BuyResourcesRequest(resources.ToData(),diamondsCount)));
            DeltaResources(resources);
            DeltaResources(ResourceType.DIAMOND, -diamondsCount);
        }

        public bool HasEnoughResources(Settings.Resources required)
        {
            return required.ValuesList.All(pair => HasEnoughResource(pair.Type, pair.Value));
        }
        
        public bool HasEnoughResources(ResourcesCollection required)
        {
            return LocationResourcesHelper.HasEnoughResources(Current, required);
        }

        public bool HasEnoughResource(ResourceType type, int value)
        {
            return LocationResourcesHelper.HasEnoughResource(Current, type, value);
        }

        /// <summary>
        /// True when a Max entry exists and Current has not reached it.
        /// </summary>
        public bool HasMaxPosibleResources(ResourceType type)
        {
            return Max.Contains(type) &&
                   Max.Contains(type) &&
                   Max[type] != Current[type];
        }

        public bool HasEnoughPlaceForAllResources(ResourcesCollection resources)
        {
            return LocationResourcesHelper.HasEnoughPlaceForAllResources(Current, Max, resources);
        }

        public ResourcesCollection GetInsufficientResources(ResourcesCollection price)
        {
            return LocationResourcesHelper.GetInsufficientResources(Current, price);
        }
        
        /// <summary>
        /// With enough diamonds, onSuccess runs at once. Otherwise a buy dialog opens for the
        /// shortfall (have 30, need 50, so buy 20) with empty callbacks, so onSuccess is not run
        /// from this path.
        /// </summary>
        public void TryDoActionForDiamonds(int diamondsCount, Action onSuccess)
        {
            var curCount = Current[ResourceType.DIAMOND];
            if (curCount >= diamondsCount)
            {
                onSuccess();
            }
            else
            {
                var needDiamond = new ResourcesCollection(ResourceType.DIAMOND, diamondsCount - curCount);
                var buyForResourceDialog = Main.Instance.GuiManager.ShowDialog<BuyForResourceDialog>();
                buyForResourceDialog.InitBuyResources(LocationResourcesContext.Instance, needDiamond, () => { }, () => { });
            }
        }
    }
}
