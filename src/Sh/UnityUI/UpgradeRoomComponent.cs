using Sh.Rooms;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The action part of a room's upgrade dialog: upgrade at the room's price (with its build
    /// time) or at once for diamonds. A room that can't be raised a grade now has it disabled.
    /// </summary>
    public class UpgradeRoomComponent : MonoBehaviour
    {
        [SerializeField] private Button _upgradeButton;
        [SerializeField] private Button _instantUpgradeButton;
        [SerializeField] private Text _upgradeButtonLabel;

        private RoomBase _room;

        public void Init(RoomBase room)
        {
            _room = room;
            _upgradeButton.onClick.RemoveAllListeners();
            _upgradeButton.onClick.AddListener(OnUpgradeClick);
            _instantUpgradeButton.onClick.RemoveAllListeners();
            _instantUpgradeButton.onClick.AddListener(OnInstantUpgradeClick);
            if (UpgradeRestricted())
                Disable();
        }

        public bool UpgradeRestricted()
        {
            return _room == null || !_room.CanGrade();
        }

        public void Disable()
        {
            _upgradeButton.interactable = false;
            _instantUpgradeButton.interactable = false;
        }

        public void SetUpgradeButtonLabel(string text)
        {
            _upgradeButtonLabel.text = text;
        }

        private void OnUpgradeClick()
        {
            if (new RoomGradeHelper(_room).TryGrade())
                CloseDialog();
        }

        private void OnInstantUpgradeClick()
        {
            new RoomGradeHelper(_room).InstantGrade();
            CloseDialog();
        }

        private void CloseDialog()
        {
            BaseDialog dialog = GetComponentInParent<BaseDialog>();
            if (dialog != null)
                dialog.Hide();
        }
    }
}
