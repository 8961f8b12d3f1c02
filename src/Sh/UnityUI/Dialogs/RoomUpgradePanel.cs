using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// The middle of a room's info or upgrade dialog: its description, a capacity bar (now, next
    /// grade, top grade) and a container for extra content.
    /// </summary>
    public class RoomUpgradePanel : MonoBehaviour
    {
        [SerializeField] private CapacityProgressBarPanel _panel;
        [SerializeField] private RectTransform _midContainer;
        [SerializeField] private Text _description;

        public CapacityProgressBarPanel Panel
        {
            get { return _panel; }
        }

        public RectTransform MidContainer
        {
            get { return _midContainer; }
        }

        public void SetDescriptionText(string text)
        {
            _description.gameObject.SetActive(true);
            _description.text = text;
        }

        public void DisableDescription()
        {
            _description.gameObject.SetActive(false);
        }
    }
}
