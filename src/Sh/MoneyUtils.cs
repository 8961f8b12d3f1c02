/*
 * Computes diamond prices for skipping remaining process time and for buying missing resources,
 * using conversion settings loaded through DataHelper. For an amount, it finds the breakpoint
 * strictly below it and the one at or above it, then interpolates linearly between their costs.
 * Past the last breakpoint it extends the line through the two largest. Resource prices are then
 * scaled by a per-resource coefficient chosen by throne room grade. One cached helper wraps the
 * settings and is rebuilt lazily after ResetConvertPrices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    public static class MoneyUtils
    {
        private enum CostType
        {
            Resources,
            Time
        }

        private sealed class ConvertPriceHelper
        {
            public ConvertPriceHelper(ConvertPrices settings)
            {
                _settings = settings;
            }

            /// <summary>
            /// Scans the whole list, so order doesn't matter, and returns the entry with the
            /// largest Value strictly below value, keeping the first on ties. It returns null when
            /// none is below, e.g. value 60 with breakpoints 60 and 3600. processType is ignored
            /// for Resources.
            /// </summary>
            public ValueCost GetLowerCost(int value, CostType costType, ProcessTimeCost.Types.ProcessType processType)
            {
                ValueCost result = null;
                IList<ValueCost> costsList;

                if(costType == CostType.Resources)
                {
                    costsList = _settings.ResourceCostsList;
                }
                else
                {
                    costsList = SelectProcessTimeCostsList(processType);
                }

                foreach(ValueCost currentCost in costsList)
                {
                    if(result == null && currentCost.Value < value)
                    {
                        result = currentCost;
                        continue;
                    }

                    if(currentCost.Value < value && result.Value < currentCost.Value)
                    {
                        result = currentCost;
                    }
                }
                return result;
            }

            /// <summary>
            /// Returns the entry with the smallest Value at or above value, keeping the first on
            /// ties, or null when value exceeds every entry. With breakpoints 60 and 3600, value 60
            /// yields the 60 entry and value 4000 yields null.
            /// </summary>
            public ValueCost GetUpperCost(int value, CostType costType, ProcessTimeCost.Types.ProcessType processType)
            {
                ValueCost result = null;
                IList<ValueCost> costsList;

                if(costType == CostType.Resources)
                {
                    costsList = _settings.ResourceCostsList;
                }
                else
                {
                    costsList = SelectProcessTimeCostsList(processType);
                }

                foreach(ValueCost currentCost in costsList)
                {
                    if(result == null && currentCost.Value >= value)
                    {
                        result = currentCost;
                        continue;
                    }

                    if(currentCost.Value >= value && result.Value > currentCost.Value)
                    {
                        result = currentCost;
                    }
                }
                return result;
            }

            /// <summary>
            /// The first AB group whose restrictions pass in the simple context supplies the list;
            /// the process's plain TimeCostsList is used when no group matches.
            /// </summary>
            private IList<ValueCost> SelectProcessTimeCostsList(ProcessTimeCost.Types.ProcessType processType)
            {
                ProcessTimeCost settings = SelectProcessTimeCost(processType);

                foreach(RestrictedValueCost group in settings.AbGroupsList)
                {
                    RestrictionsCollection restrictions = new RestrictionsCollection(group.RestrictionsList);
                    if(restrictions.Check(RestrictionContext.Simple))
                    {
                        return group.TimeCostsList;
                    }
                }
                return settings.TimeCostsList;
            }

            /// <summary>
            /// Falls back to the DEFAULT_PROCESS entry when no entry has the requested type; First
            /// throws InvalidOperationException if that entry is absent too.
            /// </summary>
            private ProcessTimeCost SelectProcessTimeCost(ProcessTimeCost.Types.ProcessType processType)
            {
                if(_settings.ProcessTimeCostsList.Any(item => item.ProcessType == processType))
                {
                    return _settings.ProcessTimeCostsList.First(item => item.ProcessType == processType);
                }

                return _settings.ProcessTimeCostsList.First(item => item.ProcessType == ProcessTimeCost.Types.ProcessType.DEFAULT_PROCESS);
            }

            /// <summary>
            /// Only entries of the given type count. An entry whose Throne equals the grade is
            /// returned at once, and throne entries for other grades are skipped. Otherwise the
            /// first throne-less entry becomes the fallback, and each further throne-less entry
            /// seen before an exact match is logged. Returns null when nothing fits.
            /// </summary>
            public ConvertCoefficient GetCoefficientForResourceType(ResourceType type, int throneRoomGrade)
            {
                ConvertCoefficient result = null;

                for(int id = 0; id < _settings.ConvertCoefficientsList.Count; id++)
                {
                    ConvertCoefficient coefficient = _settings.ConvertCoefficientsList[id];
                    if(coefficient.Type != type)
                    {
                        continue;
                    }

                    if(coefficient.HasThrone && coefficient.Throne == throneRoomGrade)
                    {
                        return coefficient;
                    }

                    if(!coefficient.HasThrone)
                    {
                        if(result == null)
                        {
                            result = coefficient;
                        }
                        else
                        {
                            Logger.Error("MoneyUtils.GetCoefficientForResourceType multply default settings for converter of " + type);
                        }
                    }
                }
                return result;
            }

            private readonly ConvertPrices _settings;
        }

        private static ConvertPriceHelper _helper;

        /// <summary>
        /// Created on first use and reused, so changed settings are only picked up after
        /// ResetConvertPrices.
        /// </summary>
        private static ConvertPriceHelper GetHelper()
        {
            if(_helper == null)
            {
                _helper = new ConvertPriceHelper(DataHelper.GetConvertPricesSettings());
            }
            return _helper;
        }

        public static void ResetConvertPrices()
        {
            _helper = null;
        }

        /// <summary>
        /// Example with breakpoints (60 s, cost 1) and (3600 s, cost 20): 1800 s gives ceil((1800 -
        /// 60) * 19 / 3540 + 1) = ceil(10.34) = 11. An amount exactly on a breakpoint returns that
        /// breakpoint's cost.
        /// </summary>
        public static int GetDiamondsToForce(int leftSeconds, ProcessTimeCost.Types.ProcessType processType)
        {
            ValueCost upperCost = GetHelper().GetUpperCost(leftSeconds, CostType.Time, processType);
            ValueCost lowerCost = GetHelper().GetLowerCost(leftSeconds, CostType.Time, processType);

            // At or below the smallest breakpoint there is nothing to interpolate from, so that
            // breakpoint's cost is charged as is.
            if(lowerCost == null)
            {
                return upperCost.Cost;
            }

            // Past the largest breakpoint the line through the two largest is extended: in the
            // example above, 7200 s gives ceil(7140 * 19 / 3540 + 1) = 40.
            if(upperCost == null)
            {
                upperCost = lowerCost;
                lowerCost = GetHelper().GetLowerCost(upperCost.Value, CostType.Time, processType);
            }

            return (int)Math.Ceiling(((leftSeconds - (double)lowerCost.Value) * (upperCost.Cost - lowerCost.Cost)) / (upperCost.Value - lowerCost.Value) + lowerCost.Cost);
        }

        /// <summary>
        /// Prices each resource type separately, with its own coefficient, and sums the rounded
        /// results.
        /// </summary>
        public static int GetDiamondsToBuyResources(ResourcesCollection resources, int throneRoomGrade)
        {
            int result = 0;

            foreach(KeyValuePair<ResourceType, int> resource in resources)
            {
                result += GetDiamondsToBuyResources(resource.Key, resource.Value, throneRoomGrade);
            }

            return result;
        }

        /// <summary>
        /// DEFAULT interpolates over the resource breakpoints and then scales by Coef; LINEAR
        /// multiplies the count by Coef directly. A missing coefficient or an unknown function type
        /// is logged and answered with 99999 instead of an exception.
        /// </summary>
        public static int GetDiamondsToBuyResources(ResourceType type, int resourceCount, int throneRoomGrade)
        {
            ConvertCoefficient coefficient = GetHelper().GetCoefficientForResourceType(type, throneRoomGrade);

            if(coefficient == null)
            {
                Logger.Error("MoneyUtils.GetDiamondsToBuyResources no coefficient for " + type);
                return 99999;
            }

            switch(coefficient.FunctionType)
            {
                case ConvertCoefficient.Types.FunctionType.DEFAULT:
                {
                    return GetDefaultDiamondsToBuyResources(resourceCount, coefficient);
                }
                case ConvertCoefficient.Types.FunctionType.LINEAR:
                {
                    return MathUtils.CeilToInt(resourceCount * coefficient.Coef);
                }
                default:
                    Logger.Error("MoneyUtils.GetDiamondsToBuyResources wrong function type " + coefficient.FunctionType);
                    return 99999;
            }
        }

        /// <summary>
        /// Uses the same interpolation as GetDiamondsToForce, but rounds up twice: once for the
        /// interpolated cost and again after multiplying by Coef. For example, an interpolated 10.2
        /// becomes 11, and with Coef 1.5 this gives 16.5, returned as 17.
        /// </summary>
        private static int GetDefaultDiamondsToBuyResources(int resourceCount, ConvertCoefficient coefficient)
        {
            ValueCost lowerCost = GetHelper().GetLowerCost(resourceCount, CostType.Resources, ProcessTimeCost.Types.ProcessType.DEFAULT_PROCESS);
            ValueCost upperCost = GetHelper().GetUpperCost(resourceCount, CostType.Resources, ProcessTimeCost.Types.ProcessType.DEFAULT_PROCESS);

            if(lowerCost == null)
            {
                return MathUtils.CeilToInt(upperCost.Cost * coefficient.Coef);
            }

            if(upperCost == null)
            {
                upperCost = lowerCost;
                lowerCost = GetHelper().GetLowerCost(upperCost.Value, CostType.Resources, ProcessTimeCost.Types.ProcessType.DEFAULT_PROCESS);
            }

            int cost = (int)Math.Ceiling(
                ((MathUtils.SafeCastFloatToDouble(resourceCount) - lowerCost.Value) * (upperCost.Cost - lowerCost.Cost))
                / (upperCost.Value - lowerCost.Value) + lowerCost.Cost);

            return (int)Math.Ceiling(cost * MathUtils.SafeCastFloatToDouble(coefficient.Coef));
        }

        /// <summary>
        /// Returns a collection holding only a DIAMOND entry: the price of the build resources plus
        /// the price to skip the whole upgrade time at build-process rates.
        /// </summary>
        public static ResourcesCollection GetDiamondsToInstantUpgrade(ResourcesCollection buildPrice, int upgradeDuration, int throneRoomGrade)
        {
            ResourcesCollection result = new ResourcesCollection();
            result[ResourceType.DIAMOND] = (GetDiamondsToBuyResources(buildPrice, throneRoomGrade) +
                                              GetDiamondsToForce(upgradeDuration, ProcessTimeCost.Types.ProcessType.BUILD_PROCESS));

            return result;
        }
    }
}
