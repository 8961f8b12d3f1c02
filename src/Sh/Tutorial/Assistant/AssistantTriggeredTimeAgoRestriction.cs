/*
 * Restricts an assistant by the seconds since it was last triggered. The configured Seconds is
 * compared with the elapsed trigger time in the direction its compare type selects.
 */
using System;
using Sh.Settings;

namespace Sh.Tutorial.Assistant {
    public class AssistantTriggeredTimeAgoRestriction : BaseAssistantRestriction {
        private AssistantRestrictionTriggeredTime _data;
        
        public AssistantTriggeredTimeAgoRestriction(AssistantRestriction restriction) {
            _data = restriction.GetExtension<AssistantRestrictionTriggeredTime>(AssistantRestrictionTriggeredTime.Ext);
        }
        
        protected override bool InternalCheck(AssistantEntity assistant) {
            switch (_data.CompareType) {
                case AssistantCompareType.COMPARE_MORE:
                    // Unlike the shown-time check, an assistant that was never triggered fails
                    // both MORE and LESS, because the trigger time is meaningless without a
                    // trigger.
                    return assistant.WasTriggered() && _data.Seconds < assistant.GetTriggeredSecondsAgo();
                case AssistantCompareType.COMPARE_LESS:
                    return assistant.WasTriggered() && _data.Seconds > assistant.GetTriggeredSecondsAgo();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
