/*
 * Holds a storage or throne room's resource capacity and its current values, and shows or hides
 * the room's fullness graphics. Capacity is read from the room proto at init and again after
 * construction or an instant upgrade. A changed current value and a graphics load both trigger
 * UpdateFullness. UpdateFullness turns the fill ratio into a level from 0 to 4 and walks the
 * children only when that level changes. Load and Save persist nothing.
 */
using System.Collections.Generic;

using Sh.Rooms.StateListeners;
using Sh.Settings;

using UnityEngine;

namespace Sh.Rooms
{
    public class TreasureStorage : MonoBehaviour, IRoomStateHolder, IConstructionListener
    {
        private ResourcesCollection _capacity;
        private ResourcesCollection _currentValues;
        /// <summary>
        /// Throne rooms set this to 0.
        /// </summary>
        private int _maxItemsCount;

        /// <summary>
        /// Level currently applied to the graphics; -1 forces the next UpdateFullness to apply its
        /// level.
        /// </summary>
        private int _currentFullnessNumber = -1;

        #region RoomStateHolder

        public void Load(ServerInteraction.RoomEntry roomEntry)
        {
        }

        public void Save(ServerInteraction.RoomEntry builder)
        {
        }

        public void InitWithRoomProto(Settings.Room roomProto)
        {
            InitStorageCapacity(roomProto);
        }

        #endregion

        #region Mono

        private void Start()
        {
            RoomGraphicLoader graphicLoader = GetComponent<RoomGraphicLoader>();
            if (graphicLoader != null)
            {
                graphicLoader.loadedEvent += OnGraphicsLoaded;
            }
        }

        private void OnDestroy()
        {
            RoomGraphicLoader graphicLoader = GetComponent<RoomGraphicLoader>();
            if (graphicLoader != null)
            {
                graphicLoader.loadedEvent -= OnGraphicsLoaded;
            }
        }

        private void OnGraphicsLoaded(RoomGraphicLoader sender)
        {
            // Newly loaded graphics start with unknown visibility, so the cached level is cleared
            // to force a full pass.
            _currentFullnessNumber = -1;
            UpdateFullness();
        }

        #endregion

        #region Storage Data Processing

        private void InitStorageCapacity(Room roomProto)
        {
            switch (roomProto.Type)
            {
                case Room.Types.Type.STORAGE:
                    StorageArticle storageArticle = roomProto.GetExtension<StorageArticle>(StorageArticle.Ext);
                    _capacity = ResourcesCollection.CreateFromData(storageArticle.Storage);
                    _maxItemsCount = storageArticle.StuffCapacity;
                    break;
                case Room.Types.Type.THRONE:
                    ThroneRoomArticle throneRoomArticle = roomProto.GetExtension<ThroneRoomArticle>(ThroneRoomArticle.Ext);
                    _capacity = ResourcesCollection.CreateFromData(throneRoomArticle.Capacity);
                    _maxItemsCount = 0;
                    break;
                default:
                    // For other room types the capacity and item count keep their previous values.
                    Utils.Log.Logger.Error("unsupported room type!");
                    break;
            }
        }

        /// <summary>
        /// Returns 0 for any type with no recorded value, including before the first
        /// SetCurrentValue.
        /// </summary>
        public int GetCurrentValueByType(ResourceType type)
        {
            return _currentValues == null || !_currentValues.Contains(type)
                       ? 0
                       : _currentValues[type];
        }

        public int GetCapacityByType(ResourceType type)
        {
            return !_capacity.Contains(type) ? 0 : _capacity[type];
        }

        public ResourcesCollection GetCapacity()
        {
            return _capacity;
        }

        /// <summary>
        /// Repeating the same value for a type does nothing; only a new or changed value refreshes
        /// the fullness.
        /// </summary>
        public void SetCurrentValue(ResourceType type, int value)
        {
            if (_currentValues == null)
            {
                _currentValues = new ResourcesCollection();
            }

            if (!_currentValues.Contains(type) || _currentValues[type] != value)
            {
                _currentValues[type] = value;
                UpdateFullness();
            }
        }

        /// <summary>
        /// Children whose name starts with "Fullness" are toggled and not descended into; all other
        /// children are searched recursively.
        /// </summary>
        private static void UpdateActivityRecursively(Transform transform, int fullnessNumber)
        {
            foreach (Transform item in transform)
            {
                if (item.name.StartsWith("Fullness"))
                {
                    item.gameObject.SetActive(item.name.Contains("Fullness" + fullnessNumber));
                }
                else
                {
                    UpdateActivityRecursively(item, fullnessNumber);
                }
            }
        }

        /// <summary>
        /// Fullness is the highest current/max ratio of the location owner's resources, over
        /// capacity types with positive capacity and a recorded value. For example, current 300 of
        /// max 1000 gives 0.3, which is level 2.
        /// </summary>
        private void UpdateFullness()
        {
            // Without a location nothing is computed and the shown level stays as it is.
            if (Game.Instance.Location == null)
            {
                return;
            }
            var percent = 0f;
            foreach (KeyValuePair<ResourceType, int> keyValuePair in _capacity)
            {
                if (keyValuePair.Value > 0 && _currentValues != null && _currentValues.Contains(keyValuePair.Key))
                {
                    percent = Mathf.Max(percent,
                         (float)Game.Instance.Location.LocationOwnerResources.Current[keyValuePair.Key] /
                                        Game.Instance.Location.LocationOwnerResources.Max[keyValuePair.Key]);
                }
            }

            // Thresholds: below 0.05 gives 0, below 0.25 gives 1, below 0.5 gives 2, below 0.75
            // gives 3, and anything higher gives 4.
            int fullnessNumber = percent < 0.05
                                     ? 0
                                     : (percent < 0.25 ? 1 : (percent < 0.5 ? 2 : (percent < 0.75 ? 3 : 4)));
            if (_currentFullnessNumber != fullnessNumber)
            {
                _currentFullnessNumber = fullnessNumber;
                UpdateActivityRecursively(transform, fullnessNumber);
            }
        }

        public int GetMaxItemsCount()
        {
            return _maxItemsCount;
        }
        #endregion

        public void OnConstructionStarted()
        {
        }

        public void OnConstructionComplete()
        {
            // Capacity is re-read from the room's current proto, because a finished construction
            // can change it.
            InitStorageCapacity(GetComponent<RoomBase>().Room);
            UpdateFullness();
        }

        public void OnInstantUpgrade()
        {
            InitStorageCapacity(GetComponent<RoomBase>().Room);
            UpdateFullness();
        }

        public void CancelGrade()
        {
        }
    }
}
