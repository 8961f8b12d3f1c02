using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// The workers part of a room's info dialog: a container for their slots and a hint shown while
    /// the room has none.
    /// </summary>
    public class RoomInfoUnitsPanel : MonoBehaviour
    {
        [SerializeField] private RectTransform _container;
        [SerializeField] private Text _hint;

        public RectTransform Container
        {
            get { return _container; }
        }

        public void SetHintText(string lid)
        {
            _hint.text = Localization.Get(lid);
        }

        public void ShowWorkersHint(bool show)
        {
            _hint.gameObject.SetActive(show);
        }
    }
}
