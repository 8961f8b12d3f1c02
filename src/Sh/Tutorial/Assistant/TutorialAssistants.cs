using System.Collections.Generic;
using System.Linq;
using AssistantState = Sh.ServerInteraction.TutorialAssistantsStateResponse.Types.AssistantState;

namespace Sh.Tutorial.Assistant {
    /// <summary>
    /// The session's tutorial assistants: every assistant of the settings, with the server's state
    /// of it once that arrives.
    /// </summary>
    public class TutorialAssistants {
        private readonly List<AssistantEntity> _assistants = new List<AssistantEntity>();

        public IList<AssistantEntity> AssistantList {
            get { return _assistants; }
        }

        public void SetState(IList<AssistantState> states) {
            _assistants.Clear();
            foreach (var data in DataHelper.Tutorials.GetTutorialAssistantList()) {
                _assistants.Add(new AssistantEntity(data, states.FirstOrDefault(state => state.AssistantId == data.Id)));
            }
        }
    }
}
