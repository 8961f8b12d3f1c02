/*
 * Picks which current worker of a room should give up their place when a new unit is brought in.
 * Get rejects an empty container, then looks up the room's type in a static table of per-type
 * selectors and hands the call to the matching one. Room types missing from the table fall back to
 * the worker with the smallest sum of base stat values. Each selector scans the workers once and
 * keeps the first best match, so ties go to the earliest worker in enumeration order. Some
 * selectors log an error and return null when a component they need is missing.
 */
using System.Collections.Generic;
using Sh.Data;
using Sh.Settings;
using Sh.Units;
using Sh.Utils;
using Sh.Utils.Log;

namespace Sh.Rooms
{
    public static class LeastAppropriateWorkerGiverHelper
    {
        /// <summary>
        /// Dispatch table used by Get; the four time-based room types share one selector, and any
        /// type not listed here takes the stat-sum fallback in Get.
        /// </summary>
        private static readonly Dictionary<Room.Types.Type, LeastAppropriateWorkerGiverDelegate> RoomTypeToGiver = new Dictionary<Room.Types.Type, LeastAppropriateWorkerGiverDelegate>
        {
            {Room.Types.Type.RESOURCE_PRODUCER, GetFromResourceProducer},
            {Room.Types.Type.BARRACKS, GetFromBarracks},
            {Room.Types.Type.TRAINING, GetFromTraining},
            {Room.Types.Type.LIVING_ROOM, GetFromLivingRoom},
            {Room.Types.Type.HOSPITAL_ROOM, GetFromHospital},
            {Room.Types.Type.RESOURCE_PRODUCER_TIME_REDUCER, GetFromTimeReducableRoom},
            {Room.Types.Type.TRAINING_TIME_REDUCER, GetFromTimeReducableRoom},
            {Room.Types.Type.RESOURCE_PRODUCER_TIME_BASED, GetFromTimeReducableRoom},
            {Room.Types.Type.VISIT, GetFromTimeReducableRoom},
        };

        /// <summary>
        /// Keeps the worker with the largest gap between the new unit's craft time reduction
        /// coefficient and the worker's own. The new unit's value is fixed, so this is the worker
        /// with the lowest coefficient. Example: new unit 0.3, workers 0.1 and 0.25 give deltas 0.2
        /// and 0.05, so the 0.1 worker is returned.
        /// </summary>
        private static Unit GetFromTimeReducableRoom(WorkersContainer workers, Unit newunit, RoomBase toworkingroom)
        {
            Unit worsttimeproductsunit = null;

            float timereductionwithjwouldbedone = BonusCoefficientManager.CalclulateCraftTimeReductionCoefficientForDisplay(newunit);
            // Starting at float.MinValue means the first worker's delta always beats it, so a
            // non-empty container yields a worker.
            float maxdelta = float.MinValue;
            foreach (Unit j in workers)
            {
                float timereductionwithjisdone = BonusCoefficientManager.CalclulateCraftTimeReductionCoefficientForDisplay(j);
                float delta = timereductionwithjwouldbedone - timereductionwithjisdone;

                if (delta > maxdelta)
                {
                    maxdelta = delta;
                    worsttimeproductsunit = j;
                }
            }

            return worsttimeproductsunit;
        }

        public static Unit Get(WorkersContainer workers, Unit newUnit, RoomBase toWorkingRoom)
        {
            // Every selector needs at least one candidate, so an empty container is logged and
            // yields null before any dispatch.
            if (workers.Empty())
            {
                Logger.Error("GetLeastAppropriateWorker for empty container");
                return null;
            }

            if (RoomTypeToGiver.ContainsKey(workers.Room.Type))
            {
                return RoomTypeToGiver[workers.Room.Type].Invoke(workers, newUnit, toWorkingRoom);
            }

            // Fallback for unmapped room types: the worker whose summed base values are lowest
            // wins.
            Unit result = null;
            int best = int.MaxValue;

            foreach (Unit unit in workers)
            {
                int sum = unit.GetStats().Helper().SumOfBaseValues(true);
                if (sum < best)
                {
                    best = sum;
                    result = unit;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the worker with the highest ratio of current health to maximum health, with
        /// modifiers included in the maximum. Example: 40/50 gives 0.8 and 90/100 gives 0.9, so the
        /// second worker is chosen.
        /// </summary>
        private static Unit GetFromHospital(WorkersContainer workers, Unit newUnit, RoomBase toWorkingRoom)
        {
            Unit result = null;
            float best = -2147483647.0f;
            foreach (Unit unit in workers)
            {
                Units.Stats.UnitStats stats = unit.GetStats();
                float statMax = stats.GetBaseWithModifiers(UnitStat.HEALTH).ExactInt();
                // A zero maximum would divide by zero, so such workers are skipped. If every
                // worker is skipped, the result is null.
                if (statMax == 0.0f)
                {
                    continue;
                }

                float statCurrent = stats.GetCurrent(UnitStat.HEALTH).ExactInt();
                float curStatus = statCurrent / statMax;
                if (curStatus > best)
                {
                    best = curStatus;
                    result = unit;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the worker with the lowest value in the stat that the producer's article is
        /// influenced by.
        /// </summary>
        private static Unit GetFromResourceProducer(WorkersContainer workers, Unit newUnit, RoomBase toWorkingRoom)
        {
            RoomResourceProducer resourceProducer = workers.GetComponent<RoomResourceProducer>();
            if (resourceProducer == null)
            {
                Logger.Error("resourceProducer is null");
                return null;
            }

            UnitStat stat = resourceProducer.Article.UnitStatInfluence.Stat;

            // When the target room trains the same stat, base values are compared instead of
            // current ones. A null target room or a target without training falls back to current
            // values.
            bool considerTraining = toWorkingRoom != null && (toWorkingRoom.GetTraining() != null) && (toWorkingRoom.GetTraining().GetTrainStat() == stat);

            Unit result = null;
            int best = int.MaxValue;

            foreach (Unit unit in workers)
            {
                int statUnit = considerTraining ? unit.GetStats().GetBase(stat).ExactInt() : unit.GetStats().GetCurrent(stat).ExactInt();

                if (statUnit < best)
                {
                    best = statUnit;
                    result = unit;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the worker with the lowest current FIGHTER value.
        /// </summary>
        private static Unit GetFromBarracks(WorkersContainer workers, Unit newUnit, RoomBase toWorkingRoom)
        {
            Unit result = null;
            int best = int.MaxValue;

            foreach (Unit unit in workers)
            {
                int statUnit = unit.GetStats().GetCurrent(UnitStat.FIGHTER).ExactInt();

                if (statUnit < best)
                {
                    best = statUnit;
                    result = unit;
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike the other selectors, this keeps the highest value: it returns the worker whose
        /// base value in the room's trained stat is largest.
        /// </summary>
        private static Unit GetFromTraining(WorkersContainer workers, Unit newUnit, RoomBase toWorkingRoom)
        {
            TrainingRoomArticle trainingRoomArticle = workers.Room.GetExtension(TrainingRoomArticle.Ext);
            if (trainingRoomArticle == null)
            {
                Logger.Error("trainingRoomArticle is null");
                return null;
            }

            Unit result = null;
            int best = int.MinValue;

            foreach (Unit unit in workers)
            {
                int statUnit = unit.GetStats().GetBase(trainingRoomArticle.Stat).ExactInt();

                if (statUnit > best)
                {
                    best = statUnit;
                    result = unit;
                }

            }
            return result;
        }

        /// <summary>
        /// Prefers non-breeders. First it looks for a non-breeder that is not available for
        /// breeding, then takes any non-breeder, in container order. Only when every worker is a
        /// breeder does it pick the breeder pair with the largest left time.
        /// </summary>
        private static Unit GetFromLivingRoom(WorkersContainer workers, Unit newUnit, RoomBase toWorkingRoom)
        {
            LivingRoomStateHolder roomStateHolder = workers.GetComponent<LivingRoomStateHolder>();

            if (roomStateHolder == null)
            {
                Logger.Error("LivingRoomStateHolder is null");
                return null;
            }

            List<Unit> units = new List<Unit>();
            foreach (Unit unit in workers)
            {
                if (!roomStateHolder.IsBreeder(unit))
                {
                    units.Add(unit);
                }
            }

            foreach (Unit unit in units)
            {
                if (!unit.IsBreedingAvailable())
                {
                    return unit;
                }
            }

            if (units.Count > 0)
            {
                return units[0];
            }

            BreedersPair resultBreedersPair = null;

            IList<BreedersPair> breedersPairs = roomStateHolder.GetBreedersPairs();

            int best = int.MinValue;
            foreach (BreedersPair breedersPair in breedersPairs)
            {

                if (breedersPair.GetLeftTime() > best)
                {
                    best = breedersPair.GetLeftTime();
                    resultBreedersPair = breedersPair;
                }
            }

            if (resultBreedersPair == null)
            {
                Logger.Error("resultBreedersPair is null!");
                return null;
            }

            // Returns the pair's Male only when the new unit is male; any other sex gets the
            // Female.
            return newUnit.Sex != Sex.MALE ? resultBreedersPair.Female : resultBreedersPair.Male;
        }

        /// <summary>
        /// Shared signature for every selector in the table. Some selectors ignore newUnit or
        /// toWorkingRoom.
        /// </summary>
        private delegate Unit LeastAppropriateWorkerGiverDelegate(WorkersContainer workers, Unit newUnit, RoomBase toWorkingRoom);
    }
}
