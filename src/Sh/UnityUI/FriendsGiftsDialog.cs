using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Tells the player that the gifts sent to friends earned their reward.
    /// </summary>
    public class FriendsGiftsDialog : BaseDialog
    {
        [SerializeField] private Text _description;

        public void Init(int sentGiftsForReward)
        {
            _description.text = Localization.Get("LID.FriendsGifts.Reward", sentGiftsForReward);
        }

        public void OnOkClick()
        {
            Hide();
        }
    }
}
