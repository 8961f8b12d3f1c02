using UnityEngine;

namespace Sh.Tourney.Windows
{
    /// <summary>
    /// The tourney dialog's first-visit hint: shown once per account, when the dialog asked for it
    /// and the shop block's NPC icon has loaded; its close button hides it.
    /// </summary>
    public class TourneyDialogTutorial : MonoBehaviour
    {
        private const string ShownKey = "TourneyDialogTutorialShown";

        [SerializeField] private GameObject _content;

        private bool _requested;
        private bool _npcIconLoaded;

        public void TryStartTutorial()
        {
            _requested = true;
            TryShow();
        }

        public void NpcIconLoaded()
        {
            _npcIconLoaded = true;
            TryShow();
        }

        public void OnCloseClicked()
        {
            _content.SetActive(false);
        }

        private void TryShow()
        {
            if (!_requested || !_npcIconLoaded || SharedData.AccountDependent.Contains(ShownKey))
            {
                return;
            }
            SharedData.AccountDependent.SaveBool(ShownKey, true);
            _content.SetActive(true);
        }
    }
}
