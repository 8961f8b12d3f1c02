using UnityEngine;

namespace Sh.UnityUI.Dialogs.Tourney
{
    /// <summary>
    /// One dot of the opponents' pager: lit for the opponent shown.
    /// </summary>
    public class SelectUnitPoint : MonoBehaviour
    {
        [SerializeField] private GameObject _selected;
        [SerializeField] private GameObject _unselected;

        public void SetSelected(bool selected)
        {
            _selected.SetActive(selected);
            _unselected.SetActive(!selected);
        }
    }
}
