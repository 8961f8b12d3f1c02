/*
 * Attaches the behaviour components a room needs, based on its settings type. CreateComponents
 * picks a fixed type list for each room type and drops most of it when Game.IsNotOurNormalLocation
 * is true. It adds what is left, then calls InitWithRoomProto on each IRoomStateHolder now on the
 * object, so initialization always follows creation. LoadDynamicComponents is a separate step
 * driven by a saved RoomEntry rather than by the proto: each registered predicate decides whether
 * its component is added. RoomState heads every list, and RoomBase's save path relies on it.
 */
using System;
using System.Collections.Generic;
using Sh.Defence;
using Sh.Location.AutoClicker;
using Sh.Rooms.Gemstomes;
using Sh.Rooms.SpellFactory;
using Sh.ServerInteraction;
using UnityEngine;
using Type = System.Type;
using RoomType = Sh.Settings.Room.Types.Type;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Rooms
{
    public static class RoomFactory
    {
        /// <summary>
        /// Maps components that depend on saved data rather than on room type to a predicate over
        /// the RoomEntry. Currently it holds only BuildStateHolder, whose own CanBeAppliedToEntry
        /// decides.
        /// </summary>
        private static readonly Dictionary<Type, CanBeAppliedToEntry> DynamicTypesToCheckFunction = 
            new Dictionary<System.Type, CanBeAppliedToEntry>
            {
                { typeof(BuildStateHolder), BuildStateHolder.CanBeAppliedToEntry }
            };
        
        public static void CreateComponents(GameObject roomObject, Settings.Room roomProto)
        {
            var componentTypes = GetComponentTypes(roomProto);
            foreach (var componentType in componentTypes)
            {
                // Outside the normal location only the six types named in this condition are
                // added. Example: a PRODUCTION room keeps RoomState and WorkersContainer and skips
                // the resource producer, the collect display and the collect target.
                if (Game.IsNotOurNormalLocation() &&
                    (componentType != typeof(RoomState) &&
                     componentType != typeof(WorkersContainer) && 
                     componentType != typeof(TreasureStorage) && 
                     componentType != typeof(ArsenalRoom) && 
                     componentType != typeof(VisitBarraksPower)  && 
                     componentType != typeof(TrophyRoom)))
                {
                    continue;
                }
                
                // AddComponent follows the list order, so RoomState is always attached first.
                roomObject.AddComponent(componentType);
            }

            // Runs only after the loop, so every component from the list exists before any holder
            // is initialized. Holders already on the object are initialized here as well.
            foreach (var state in roomObject.GetComponents<IRoomStateHolder>())
            {
                state.InitWithRoomProto(roomProto);
            }
        }

        /// <summary>
        /// Every branch returns a new list that starts with RoomState. The lists differ only in the
        /// room-specific holders, displays and inactive-worker holders that follow.
        /// </summary>
        private static List<Type> GetComponentTypes(Settings.Room roomProto)
        {
            switch (roomProto.Type)
            {
                case RoomType.LIVING_ROOM:
                    return new List<Type>
                    {
                        typeof(RoomState),
                        typeof(WorkersContainer),
                        typeof(LivingRoomStateHolder)
                    };
                case RoomType.BARRACKS:
                    return new List<Type>
                    {
                        typeof(RoomState),
                        typeof(WorkersContainer),
                        typeof(VisitBarraksPower)
                    };
                case RoomType.HOSPITAL:
                    return new List<Type>
                    {
                        typeof(RoomState),
                        typeof(WorkersContainer)
                    };
                case RoomType.ELEVATOR:
                    return new List<Type>
                    {
                        typeof(RoomState)
                    };
                // Production is the only type here that gets a resource producer together with its
                // collect display and collect target.
                case RoomType.PRODUCTION:
                    return new List<Type>
                    {
                        typeof(RoomState),
                        typeof(WorkersContainer),
                        typeof(RoomResourceProducer),
                        typeof(ResourceProducerCollectDisplay),
                        typeof(RoomResourceCollectAvailableTarget),
                    };
                case RoomType.STORAGE:
                    return new List<Type>
                    {
                        typeof(RoomState),
                        typeof(TreasureStorage),
                        typeof(WorkersContainer)
                    };
                case RoomType.TRAINING:
                    return new List<Type>
                    {
                        typeof(RoomState),
                        typeof(WorkersContainer),
                        typeof(TrainingRoomStateHolder),
                        typeof(TrainingWorkersInactiveStateHolder)
                    };
                case RoomType.WORKSHOP:
                    return new List<Type>
                    {
                        typeof(RoomState),
                        typeof(WorkersContainer),
                        typeof(WorkshopRoomStateHolder),
                        typeof(WorkshopWorkersInactiveStateHolder),
                        typeof(CompleteCraftDisplay)
                    };
                case RoomType.THRONE:
                    return new List<Type>
                    {
                        typeof(RoomState),
                        typeof(TreasureStorage),
                        typeof(WorkersContainer),
                    };
                case RoomType.ARSENAL:
                    return new List<Type>
                    {
                        typeof(RoomState),
                        typeof(WorkersContainer),
                        typeof(ArsenalRoom),
                    };
                case RoomType.SPELL_FACTORY:
                    return new List<Type>
                    {
                        typeof(RoomState),
                        typeof(WorkersContainer),
                        typeof(SpellFactoryRoom),
                        typeof(SpellFactoryWorkersInactiveStateHolder)
                    };
                case RoomType.SPELL_UPGRADE_FACTORY:
                    return new List<Type>
                    {
                        typeof(RoomState),
                        typeof(WorkersContainer),
                        typeof(SpellUpgradeFactoryRoom),
                        typeof(SpellUpgradeFactoryWorkersInactiveStateHolder )
                    };
                case RoomType.CLAN_HALL:
                    return new List<Type>
                    {
                        typeof(RoomState),
                        typeof(WorkersContainer),
                    };
                case RoomType.TROPHY_ROOM:
                    return new List<Type>
                    {
                        typeof(RoomState),
                        typeof(WorkersContainer),
                        typeof(TrophyRoom)
                    };
                case RoomType.GEMSTONE_ROOM:
                    return new List<Type>
                    {
                        typeof(RoomState),
                        typeof(WorkersContainer),
                        typeof(GemstonesRoom),
                        typeof(GemsonesRoomWorkersInactiveStateHolder),
                        typeof(CompleteCraftPiecesDiffuse)
                    };
                // An unrecognized type is logged and still gets RoomState, so RoomBase.ToProtobuf
                // can find one.
                default:
                    Logger.Error("Unknown room type " + roomProto.Type);
                    return new List<Type>
                    {
                        typeof(RoomState),
                    };
            }
        }

        /// <summary>
        /// Called with the loaded entry, separately from CreateComponents. The component type is
        /// added whenever its predicate returns true for that entry.
        /// </summary>
        public static void LoadDynamicComponents(RoomBase room, RoomEntry roomEntry)
        {
            foreach (var roomType in DynamicTypesToCheckFunction)
            {
                var type = roomType.Key;
                if (roomType.Value(roomEntry))
                {
                    room.gameObject.AddComponent(type);
                }
            }
        }
    }
}
