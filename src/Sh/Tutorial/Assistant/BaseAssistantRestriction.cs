/*
 * Base for assistant restrictions. Create builds the subclass that matches the restriction type,
 * and Check finds the session assistant whose id equals the restriction's assistant id and hands
 * it to that subclass's InternalCheck. A restriction that names no assistant is bound to the owner
 * passed to Create.
 */
using Sh.Settings;

namespace Sh.Tutorial.Assistant {
    public abstract class BaseAssistantRestriction {
        public AssistantRestriction Data { get; private set; }

        protected bool IsSuitable(AssistantEntity assistant) {
            return assistant.Data.Id == Data.AssistantId;
        }

        /// <summary>
        /// Returns false when no assistant in the session list matches. Only the first match is
        /// checked.
        /// </summary>
        public bool Check() {
            AssistantEntity checkedAssistant = null;
            
            foreach (var assistant in Main.Instance.Session.Tutorial.Assistants.AssistantList) {
                if (IsSuitable(assistant)) {
                    checkedAssistant = assistant;
                    break;
                }
            }

            return checkedAssistant != null && InternalCheck(checkedAssistant);
        }

        protected abstract bool InternalCheck(AssistantEntity assistant);
        
        public static BaseAssistantRestriction Create(AssistantRestriction data, AssistantEntity owner) {
            BaseAssistantRestriction result;
            
            switch (data.RestrictionType) {
                case AssistantRestriction.Types.Type.ASSISTANT_TRIGGERED_TIME:
                    result = new AssistantTriggeredTimeAgoRestriction(data);
                    break;
                case AssistantRestriction.Types.Type.ASSISTANT_SHOWN_TIME:
                    result = new AssistantShowTimeAgoRestriction(data);
                    break;
                case AssistantRestriction.Types.Type.ASSISTANT_SHOWN_COUNT:
                    result = new AssistantShowManyTimesRestriction(data);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
            
            // Data is assigned after construction. Subclasses read their extension data from the
            // constructor argument, not from Data.
            result.Data = data;
            
            // When the restriction names no assistant, Data is replaced by a restriction built
            // from the type and the owner's id so that IsSuitable can match. The subclass keeps
            // the extension it already read from the original.
            if (!data.HasAssistantId && owner != null) {
                result.Data = new AssistantRestriction(
                    result.Data.RestrictionType, 
                    owner.Data.Id
                );
            }
            
            return result;
        }
    }
}
