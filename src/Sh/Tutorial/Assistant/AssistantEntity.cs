using Sh.Settings;
using AssistantState = Sh.ServerInteraction.TutorialAssistantsStateResponse.Types.AssistantState;

namespace Sh.Tutorial.Assistant {
    /// <summary>
    /// A tutorial assistant from the settings with the server's record of it: when it was last
    /// triggered and shown, and how many times it was shown (times 0 = never).
    /// </summary>
    public class AssistantEntity {
        private readonly int _triggeredTime;
        private readonly int _lastShowTime;
        private readonly int _showCount;

        public AssistantEntity(TutorialAssistant data, AssistantState state) {
            Data = data;
            if (state != null) {
                _triggeredTime = state.TriggeredTime;
                _lastShowTime = state.LastShowTime;
                _showCount = state.ShowCount;
            }
        }

        public TutorialAssistant Data { get; private set; }

        public bool WasTriggered() {
            return _triggeredTime > 0;
        }

        public int GetTriggeredSecondsAgo() {
            return GameTime.ServerTime - _triggeredTime;
        }

        public int GetShowCount() {
            return _showCount;
        }

        public int GetLastShowSecondsAgo() {
            return GameTime.ServerTime - _lastShowTime;
        }
    }
}
