using Sh.Rooms.StateListeners;
using Sh.ServerInteraction;
using Sh.Settings;
using UnityEngine;

namespace Sh.Rooms
{
    /// <summary>
    /// A production room: every production interval it makes its cycle's amount of one resource
    /// (more with more skilled workers), up to its capacity, until the player collects it.
    /// </summary>
    public class RoomResourceProducer : TimeDependedBehaviour, IRoomStateHolder, IResourceCollector, IAforeWorkerListener
    {
        private RoomBase _room;
        private int _stored;
        private int _startProductionTime;
        private bool _readyToCollect;

        public ProductionArticle Article { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            _room = GetComponent<RoomBase>();
            _startProductionTime = GameTime.ServerTime;
        }

        public void InitWithRoomProto(Settings.Room roomProto)
        {
            Article = roomProto.GetExtension(ProductionArticle.Ext);
        }

        public void Load(RoomEntry roomEntry)
        {
            ProductionRoomEntry entry = roomEntry.GetExtension(ProductionRoomEntry.Ext);
            if (entry == null)
                return;
            _stored = ResourcesCollection.CreateFromData(entry.Storing)[Article.ProducibleResource];
            _startProductionTime = entry.StartProductionTimestamp;
            UpdateGameTime();
        }

        public void Save(RoomEntry builder)
        {
        }

        public ResourceType GetProducibleResource()
        {
            return Article.ProducibleResource;
        }

        public bool HasCollectSound()
        {
            return true;
        }

        /// <summary>
        /// What the room holds now: the stored amount plus the full cycles made since the last
        /// collection, up to the capacity.
        /// </summary>
        public int GetCurrentValueByType(ResourceType type)
        {
            if (type != Article.ProducibleResource || _room.IsUnderConstruction())
                return 0;
            int cycles = (GameTime.ServerTime - _startProductionTime) / DataHelper.GlobalSettings.RoomProductionInterval;
            long produced = _stored + (long) cycles * BonusCoefficientManager.GetResourceCycleProduction(Article, _room);
            return (int) Mathf.Min(Article.Capacity, produced);
        }

        public int GetCurrentProductionInHour()
        {
            return BonusCoefficientManager.GetResourceCycleProduction(Article, _room) * 3600 /
                   DataHelper.GlobalSettings.RoomProductionInterval;
        }

        public bool IsReadyToCollect()
        {
            return GetCurrentValueByType(Article.ProducibleResource) > 0;
        }

        /// <summary>
        /// Takes what the room made into the location's resources and starts a new count.
        /// silent leaves out the effect.
        /// </summary>
        public ResourcesCollection Collect(bool silent = false)
        {
            int amount = GetCurrentValueByType(Article.ProducibleResource);
            _stored = 0;
            _startProductionTime = GameTime.ServerTime;
            var collected = new ResourcesCollection(Article.ProducibleResource, amount);
            if (amount <= 0)
                return collected;

            ServerConnector.Instance.Send(new ExtendedGameRequest<ProcessRoomRequest>(BaseRequest.Types.Type.COLLECT_RESOURCES,
                ProcessRoomRequest.Cmd, new ProcessRoomRequest(_room.Id)));
            Game.Instance.Location.OurResources.DeltaResources(Article.ProducibleResource, amount);
            if (!silent)
                Game.Instance.TryToPlayResourceCollectEffect(Article.ProducibleResource,
                    Game.Instance.MainCamera.WorldToScreenPoint(_room.GetCenter()), amount);
            UpdateGameTime();
            return collected;
        }

        /// <summary>
        /// Collects when there is something and room left for it in the storages.
        /// </summary>
        public bool TryCollect(bool playEffect)
        {
            if (!IsReadyToCollect() || !Game.Instance.Location.OurResources.HasMaxPosibleResources(Article.ProducibleResource))
                return false;
            Collect(!playEffect);
            return true;
        }

        /// <summary>
        /// A change of workers changes the cycle's amount, so what was made so far is stored first.
        /// </summary>
        public void OnAddWorkerAfore(Units.Unit unit)
        {
            StoreProduced();
        }

        public void OnRemoveWorkerAfore(Units.Unit unit)
        {
            StoreProduced();
        }

        public override void UpdateGameTime()
        {
            bool ready = Article != null && IsReadyToCollect();
            if (ready == _readyToCollect)
                return;
            _readyToCollect = ready;
            var display = GetComponent<ResourceProducerCollectDisplay>();
            if (display != null)
                display.OnReadyToCollect(ready);
        }

        private void StoreProduced()
        {
            int interval = DataHelper.GlobalSettings.RoomProductionInterval;
            int cycles = (GameTime.ServerTime - _startProductionTime) / interval;
            _stored = GetCurrentValueByType(Article.ProducibleResource);
            _startProductionTime += cycles * interval;
        }
    }
}
