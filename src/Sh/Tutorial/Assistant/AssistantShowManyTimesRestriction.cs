/*
 * Restricts an assistant by how many times it has been shown. The count and compare type come from
 * the restriction's extension data, and the base class passes the matching session assistant to
 * InternalCheck.
 */
using System;
using Sh.Settings;

namespace Sh.Tutorial.Assistant {
    public class AssistantShowManyTimesRestriction : BaseAssistantRestriction {
        private AssistantRestrictionShownCount _data;
        
        public AssistantShowManyTimesRestriction(AssistantRestriction restriction) {
            _data = restriction.GetExtension<AssistantRestrictionShownCount>(AssistantRestrictionShownCount.Ext);
        }
        
        protected override bool InternalCheck(AssistantEntity assistant) {
            switch (_data.CompareType) {
                case AssistantCompareType.COMPARE_MORE:
                    // Both comparisons are strict: with Count 3, a show count of exactly 3 fails
                    // both MORE and LESS.
                    return _data.Count < assistant.GetShowCount();
                case AssistantCompareType.COMPARE_LESS:
                    return _data.Count > assistant.GetShowCount();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
