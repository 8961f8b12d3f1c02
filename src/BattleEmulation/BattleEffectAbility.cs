/*
 * Holds the state of one ability effect cast by a battle object: its own copy of the ability data,
 * the depended ability and value, the target ids, an end time and cast context. It also holds
 * Applied and Stopped flags, which Apply and Stop only ever set to true. Each stop trigger
 * configured on the ability is wrapped so that it can count matching events, and a wrapper reports
 * true once its event type has been seen at least its configured number of times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;

namespace BattleEmulation {

    public class BattleEffectAbility
    {
        public BattleEffectAbility(BattleObject caster, BattleAbilityData abilityData, BattleAbilityData dependedAbilityData, int dependedValue, List<int> targets, double endTime, AbilityCastContext context)
        {
            Caster = caster;
            // Stores the result of Clone rather than the passed object, while the depended data on
            // the next line is stored exactly as given.
            AbilityData = abilityData.Clone();
            DependedAbilityData = dependedAbilityData;
            DependedValue = dependedValue;
            Targets = targets;
            // Counted once here, so if the caller later changes the shared list, TargetsCount
            // still holds the original number.
            TargetsCount = targets.Count;
            EndTime = endTime;
            Context = context;
            Applied = false;
            // Triggers are read from the passed abilityData, not the clone, and each one is
            // wrapped once, so every wrapper keeps its own counter for this effect only.
            StopTriggers = abilityData.Ability.StopTriggersList.Select(t => new AbilityStopTriggerWrapper(t)).ToList();
        }

        public BattleAbility BattleAbility { get; set; }
        public int ResultValue { get; set; }
        public BattleObject Caster { get; private set; }
        public BattleAbilityData AbilityData { get; private set; }
        public AbilityCastContext Context { get; private set; }
        public BattleAbilityData DependedAbilityData { get; private set; }
        public int DependedValue { get; private set; }
        public List<int> Targets { get; private set; }
        public int TargetsCount { get; private set; }
        public double EndTime { get; private set; }
        public bool Applied { get; private set; }
        public bool Stopped {get; private set;}
        public IEnumerable<AbilityStopTriggerWrapper> StopTriggers { get; private set; }

        public void ChangeEndTime(double newEndTime)
        {
            EndTime = newEndTime;
        }

        public void Stop()
        {
            Stopped = true;
        }
        public void Apply()
        {
            Applied = true;
        }
        

        public class AbilityStopTriggerWrapper
        {
            private readonly AbilityStopTrigger _trigger;
            private int _count = 0;
            public AbilityStopTriggerWrapper(AbilityStopTrigger trigger)
            {
                _trigger = trigger;
            }
            
            //returns true if trigger executed and effect must be stopped
            public bool OnEventTriggered(AbilityStopType type)
            {
                if (type != _trigger.Type)
                    return false;

                // Events of other types never advance the counter. For example, with Count 3 the
                // first two matching calls return false, and the third and every later one return
                // true, because the counter keeps growing.
                _count++;
                return _count >= _trigger.Count;
            }
        }
    }
}
