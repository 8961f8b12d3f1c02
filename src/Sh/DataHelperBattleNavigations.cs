/*
 * Turns battle navigation settings into scheduled tutorial steps that point the player at an
 * available battle. SetDataReader loads the settings and gathers the excluded point ids of every
 * entry into one shared list. TryStartNavigation then passes that list both to the travel map
 * query and to the step it builds. Each setting whose ZoneId matches the zone of the travel point
 * found for it schedules its own sub-tutorial.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.Tutorial;

namespace Sh
{
    public class DataHelperBattleNavigations : IDataHelperElement
    {
        private readonly IMessagesCollection<BattleNavigation> _data;
        private readonly List<int> _exceptionsPointId = new List<int>();
        
        public DataHelperBattleNavigations()
        {
            _data = MessagesReaderFactory.CreateForRepeated<BattleNavigation>(BattleNavigation.DefaultInstance,
                (uint) Config.CONFIG_BATTLE_NAVIGATION);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _data.SetDataReader(reader);
            // Emptied before refilling so that a repeated SetDataReader does not stack duplicate
            // ids; Clear leaves this list untouched.
            _exceptionsPointId.Clear();
            var collection = _data.GetCollection();
            for (var index = 0; index < collection.Count; index++)
            {
                _exceptionsPointId.AddRange(collection[index].Navigation.ExceptionsPointIdList);
            }
        }

        public void Clear()
        {
            _data.Clear();
        }

        public void TryStartNavigation()
        {
            // Returns without scheduling anything while ScheduledTutorialEntity reports that
            // scheduling is under way.
            if (ScheduledTutorialEntity.IsSchedulingNow())
            {
                return;
            }
            
            var collection = _data.GetCollection();
            for (var index = 0; index < collection.Count; index++)
            {
                var setting = collection[index];
                TravelZone arrowTravelZone;
                TravelPoint arrow;
                Main.Instance.Session.TravelMap
                    .GetAvailableTravelPoint(out arrowTravelZone, out arrow,
                        setting.Navigation.IncludeInvasions,
                        setting.Navigation.BattleTypesList,
                        _exceptionsPointId);

                // A setting applies only when the travel map found a zone and that zone's id
                // equals the setting's ZoneId; otherwise the loop moves on to the next setting.
                if (arrowTravelZone == null || arrowTravelZone.ZoneId != setting.ZoneId)
                {
                    continue;
                }
                
                var step = TutorialStepBuilder.Create()
                    .AddActionGoToAvailableBattle(
                        setting.Navigation.BattleTypesList,
                        setting.Navigation.ArrowScale,
                        setting.Navigation.IncludeInvasions,
                        setting.Navigation.ShowArrowSeconds,
                        _exceptionsPointId)
                    .Build();
                Main.Instance.Session.Tutorial.ScheduleSubtutorial(step);
            }
        }
    }
}
