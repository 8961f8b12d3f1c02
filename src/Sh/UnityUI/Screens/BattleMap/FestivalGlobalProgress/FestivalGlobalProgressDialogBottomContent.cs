using Sh.Festivals.GlobalProgress;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens.BattleMap.FestivalGlobalProgress
{
    /// <summary>
    /// Bottom of a festival global progress reward's dialog: the progress the reward needs against
    /// the progress reached, and a collect button while the reward is unlocked and not yet taken.
    /// </summary>
    public class FestivalGlobalProgressDialogBottomContent : MonoBehaviour
    {
        [SerializeField] private Text _progress;
        [SerializeField] private Button _collectButton;

        private IFestivalGlobalProgressReward _reward;
        private IDialogWithBottomContent _dialog;

        public void Init(IFestivalGlobalProgressManager manager, IFestivalGlobalProgressReward reward, IDialogWithBottomContent dialog)
        {
            _reward = reward;
            _dialog = dialog;
            if (manager == null || reward == null)
            {
                gameObject.SetActive(false);
                return;
            }
            _progress.text = manager.GetCurrentValue() + "/" + reward.GetRequiredProgress();
            _collectButton.gameObject.SetActive(reward.IsUnlockedByProgress() && !reward.IsCollected());
            _collectButton.onClick.AddListener(OnCollectClicked);
        }

        private void OnCollectClicked()
        {
            _reward.TryCollect();
            _dialog.Hide(false);
        }
    }
}
