/*
 * Restricts an assistant by the seconds since it was last shown. The configured Seconds is
 * compared against the assistant's elapsed time in the direction its compare type selects.
 */
using System;
using Sh.Settings;

namespace Sh.Tutorial.Assistant {
    public class AssistantShowTimeAgoRestriction : BaseAssistantRestriction {
        private readonly AssistantRestrictionShownTime _data;
        
        public AssistantShowTimeAgoRestriction(AssistantRestriction restriction) {
            _data = restriction.GetExtension<AssistantRestrictionShownTime>(AssistantRestrictionShownTime.Ext);
        }
        
        protected override bool InternalCheck(AssistantEntity assistant) {
            switch (_data.CompareType) {
                case AssistantCompareType.COMPARE_MORE:
                    // An assistant that has never been shown fails MORE and passes LESS.
                    // Short-circuiting means the elapsed time is read only after at least one
                    // show.
                    return assistant.GetShowCount() > 0 && _data.Seconds < assistant.GetLastShowSecondsAgo();
                case AssistantCompareType.COMPARE_LESS:
                    return assistant.GetShowCount() == 0 || _data.Seconds > assistant.GetLastShowSecondsAgo();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
