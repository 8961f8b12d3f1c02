using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Rooms;
using Sh.Settings;
using Sh.Units;
using UnityEngine;
using Math = System.Math;
using StatsConstraint = Sh.Units.ParameterValue;

namespace Sh {

	/// <summary>
	/// класс, вычисляющий различные бонусы и их влияние на ресурсы и другие параметры
	/// </summary>
	public static class BonusCoefficientManager {

		/// <summary>
		/// Рассчитывает модификатор к добыче ресурса на локации по типу хапинеса
		/// </summary>
		public static int GetCollectResourceAmount(int baseValueToCollect, ResourceType type) {
			// Multiplier is 1 plus the happiness bonus, e.g. 100 base with bonus 0.25 gives 125.
			// The cast truncates toward zero, so 10 * 1.15 = 11.5 gives 11.
			var collectPercent = 1d + Game.Instance.Location.Happiness.GetBonusCoefficient(HappinesBonusType(type));
			var totalValue = baseValueToCollect * collectPercent;
			return (int) totalValue;
		}

		/// <summary>
		/// Соответствие типа произведённого ресурса с типом эффекта счастья на добычу этого ресурса
		/// <exception cref="ArgumentException">Если тип ресурса неожиданный</exception>
		/// </summary>
		public static BonusEffectType HappinesBonusType(ResourceType key) {
			switch (key) {
				case ResourceType.GOLD:
					return BonusEffectType.COLLECT_GOLD;
				case ResourceType.FOOD:
					return BonusEffectType.COLLECT_FOOD;
				case ResourceType.MANA:
					return BonusEffectType.COLLECT_MANA;
				case ResourceType.WOOD:
					return BonusEffectType.COLLECT_WOOD;
				case ResourceType.IRON:
					return BonusEffectType.COLLECT_IRON;
				case ResourceType.INK:
					return BonusEffectType.COLLECT_INK;
				default:
					// Every resource type without a collect bonus throws, so callers must pass
					// only the six listed.
					throw new ArgumentException("unexpected resource type!");
			}
		}

		/// <summary>
		/// Соответствие типа хапинеса с типом добываемого ресурса от хапинеса
		/// </summary>
		public static ResourceType? ResourceTypeByBonusType(BonusEffectType key) {
			switch (key) {
				case BonusEffectType.COLLECT_GOLD:
					return ResourceType.GOLD;
				case BonusEffectType.COLLECT_FOOD:
					return ResourceType.FOOD;
				case BonusEffectType.COLLECT_MANA:
					return ResourceType.MANA;
				case BonusEffectType.COLLECT_WOOD:
					return ResourceType.WOOD;
				case BonusEffectType.COLLECT_IRON:
					return ResourceType.IRON;
				case BonusEffectType.COLLECT_INK:
					return ResourceType.INK;
				default:
					// Inverse of HappinesBonusType; non-collect bonus types return null rather
					// than throwing.
					return null;
			}
		}

		/// <summary>
		/// Долежитлельность детства персонажа в секундах с учётом хапинеса
		/// </summary>
		public static int GetChildhoodTime(int unitId) {
			var normalChildTime = DataHelper.GetUnitsSettings().ChildhoodTime;
			var hpBonus = Game.Instance.Location.Happiness.GetBonusCoefficient(BonusEffectType.CHILD_GROWING_TIME_DECREASE);
			// The bonus is a fraction of the base time, e.g. 3600 with 0.1 gives 3240. Returns the
			// base value when there is no bonus.
			return Mathf.RoundToInt(normalChildTime - (normalChildTime * hpBonus));
		}

		/// <summary>
		/// Получает количетсво должного произвестись ресурса за цикл, с учётом статов юнита и бонусов этой комнаты
		/// </summary>
		/// <param name="productionArticle">конкретный цикл производства</param>
		/// <param name="room">комната, в которой выполняется производство</param>
		public static int GetResourceCycleProduction(ProductionArticle productionArticle, RoomBase room) {
			int modifier = 0;
			foreach (Unit worker in room.GetWorkers()) {
				// Stat values of all workers, with modifiers, are summed.
				StatsConstraint workersStat = worker.GetStats().GetBaseWithModifiers(productionArticle.UnitStatInfluence.Stat); 
				modifier += workersStat.ExactInt();
			}
			// Rate per hour is stat sum * coefficient + base rate, scaled to one production
			// interval and rounded up. E.g. sum 10, coefficient 2, base 40, interval 1800 s: 60 *
			// 0.5 = 30. A room without workers still yields the base part.
			return (int) Math.Ceiling(((double) modifier * productionArticle.UnitStatInfluence.Coefficient 
				+ productionArticle.ProductionPerHour)* DataHelper.GlobalSettings.RoomProductionInterval / 3600d);
		}

		/// <summary>
		/// Рассчитывает модификатор цикла излучения, даный для отображения на элементе клетки в видах экипировки
		/// <param name="unit">юнит, у которого отображается таблица</param>
		/// </summary>
		public static float CalclulateCraftTimeReductionCoefficientForDisplay(Unit unit) {
			// Sum of the stat-based part and the gear part; same terms as
			// CalculateCraftTimeReductionCoefficient for a single unit.
			float result = CalclulateCraftTimeReductionCoefficientFromAlchemy(unit);
			result += CalclulateCraftTimeReductionCoefficientFromItems(unit);
			return result;
		}
		
		/// <summary>
		/// Рассчитывает модификатор цикла излучения, исключая влияние экипировки, используется в интерфейсе алхимии
		/// <param name="unit">юнит, у которого отображается таблица</param>
		/// </summary>
		public static float CalclulateCraftTimeReductionCoefficientFromAlchemy(Unit unit) {
			double result = 0;
			foreach (RoomTimeByStatModify roomTimeByStatModify in DataHelper.GlobalSettings.RoomTimeByStatModifiersList) {
				TimeModifyCoefficientCalculator calculator = new TimeModifyCoefficientCalculator(roomTimeByStatModify);
				// Uses base stats without modifiers, unlike the production calculation.
				int unitStatValue = unit.GetStats().GetBase(roomTimeByStatModify.StatType).ExactInt();
				result += calculator.CalculateCoefficient(unitStatValue);
			}
			return (float) result;
		}
		
		/// <summary>
		/// Рассчитывает модификатор цикла излучения, ТОЛЬКО от эффектов экипировки
		/// <param name="unit">юнит, у которого отображается таблица</param>
		/// </summary>
		public static float CalclulateCraftTimeReductionCoefficientFromItems(Unit unit) {
			double result = 0;
			List<UnitEquipment> equipment = unit.GetEquipmentContainer().ToList();
			// Gear is sorted by id so the floating-point additions always happen in the same order
			// and give the same sum.
			equipment.Sort((a, b) => a.Equipment.Id - b.Equipment.Id);
			foreach (UnitEquipment unitEquipment in equipment) {
				foreach (ParameterEntry parameterEntry in unitEquipment.EquipmentEntry.ParametersList) {
					if (parameterEntry.Type == ParameterEntry.Types.Type.TIME_REDUCTION_PARAMETER) {
						TimeReductionParameterEntry timeReductionParameterEntry =
							parameterEntry.GetExtension(TimeReductionParameterEntry.Ext);
						result += timeReductionParameterEntry.TimeReduction;
					}
				}
			}
			return (float) result;
		}
		
		/// <summary>
		/// Рассчитывает модификатор цикла излучения
		/// <param name="workers">юниты, один из которых характеризует скорость выполнения</param>
		/// </summary>
		public static double CalculateCraftTimeReductionCoefficient(IEnumerable<Unit> workers) {
			double result = 0;
			List<Unit> workersSorted = workers.ToList();
			// Workers are sorted by id so the summation order, and so the double result, does not
			// depend on enumeration order.
			workersSorted.Sort((a, b) => a.Id - b.Id);
			// Stat-based parts of every worker for every modifier are added together, not
			// averaged.
			for (int i = 0; i < DataHelper.GlobalSettings.RoomTimeByStatModifiersList.Count; i++) {
				RoomTimeByStatModify roomTimeByStatModify = DataHelper.GlobalSettings.RoomTimeByStatModifiersList[i];
				TimeModifyCoefficientCalculator calculator = new TimeModifyCoefficientCalculator(roomTimeByStatModify);
				for (int j = 0; j < workersSorted.Count; j++) {
					Unit worker = workersSorted[j];
					int unitStatValue = worker.GetStats().GetBase(roomTimeByStatModify.StatType).ExactInt();
					result += calculator.CalculateCoefficient(unitStatValue);
				}
			}
			// Then the time-reduction values of each worker's gear are added, in id order as well.
			for (int j = 0; j < workersSorted.Count; j++) {
				Unit worker = workersSorted[j];
				var equipment = worker.GetEquipmentContainer().ToList();
				equipment.Sort((a, b) => a.Equipment.Id - b.Equipment.Id);
				for (int i = 0; i < equipment.Count; i++) {
					UnitEquipment unitEquipment = equipment[i];
					for (int k = 0; k < unitEquipment.EquipmentEntry.ParametersList.Count; k++) {
						ParameterEntry parameterEntry = unitEquipment.EquipmentEntry.ParametersList[k];
						if (parameterEntry.Type == ParameterEntry.Types.Type.TIME_REDUCTION_PARAMETER) {
							TimeReductionParameterEntry timeReductionParameterEntry =
								parameterEntry.GetExtension(TimeReductionParameterEntry.Ext);
							result += timeReductionParameterEntry.TimeReduction;
						}
					}
				}
			}

			return result;
		}
		
		/// <summary>
		/// Interpolates a coefficient linearly from the table points around a stat value.
		/// </summary>
		private struct TimeModifyCoefficientCalculator {
			
			private readonly IList<RoomTimeByStatModify.Types.ModifyCoefficient> _coefficients;

			public TimeModifyCoefficientCalculator(RoomTimeByStatModify roomTimeByStatModify) {
				_coefficients = roomTimeByStatModify.CoefficientsList;
			}
			
			/// <param name="value">значение стата юнита, влияющего на этот эффект</param>
			/// <returns> уменьшенный итоговый множитель времени выполнения производства на комнате</returns>
			public double CalculateCoefficient(int value) {
				// Upper is the nearest point with StatValue >= value, lower the nearest one
				// strictly below.
				var upperValues = GetUpperCost(value);
				var lowerValues = GetLowerCost(value);
				// At or below the smallest point, that point's coefficient is used without
				// extrapolation.
				if (lowerValues == null) {
					return upperValues.Coefficient;
				}
				
				// Above the largest point, the line through the two highest points is extended. A
				// table with one point gets null here for the lower bound.
				if (upperValues == null) {
					upperValues = lowerValues;
					lowerValues = GetLowerCost(upperValues.StatValue);
					if (lowerValues == null) {
						return upperValues.Coefficient;
					}
				}
				// E.g. points (10, 0.1) and (20, 0.3) with value 15 give 5 * 0.2 / 10 + 0.1 = 0.2.
				// When value equals a point's StatValue, the result is exactly that point's
				// coefficient.
				return
					(value - lowerValues.StatValue) *
					((double) upperValues.Coefficient - lowerValues.Coefficient) / (upperValues.StatValue - lowerValues.StatValue) +
					lowerValues.Coefficient;
			}

			/// <param name="value">значение стата юнита, влияющего на этот эффект</param>
			/// <returns>минимальный множитель, который верхняя граница нового расчётного значения</returns>
			private RoomTimeByStatModify.Types.ModifyCoefficient GetUpperCost(int value) {
				RoomTimeByStatModify.Types.ModifyCoefficient returnValue = null;
				foreach (var cost in _coefficients) {
					if (returnValue == null && cost.StatValue >= value) {
						returnValue = cost;
						continue;
					}
					if (cost.StatValue >= value && returnValue.StatValue > cost.StatValue) {
						returnValue = cost;
					}
				}
				return returnValue;
			}
			
			/// <param name="value">значение стата юнита, влияющего на этот эффект</param>
			/// <returns>максимальный множитель, который нижняя граница нового расчётного значения</returns>
			private RoomTimeByStatModify.Types.ModifyCoefficient GetLowerCost(int value) {
				RoomTimeByStatModify.Types.ModifyCoefficient returnValue = null;
				foreach (var cost in _coefficients) {
					if (returnValue == null && cost.StatValue < value) {
						returnValue = cost;
						continue;
					}
					if (cost.StatValue < value && returnValue.StatValue < cost.StatValue) {
						returnValue = cost;
					}
				}
				return returnValue;
			}
		}
	}
}
