using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The title bar of a room dialog; the dialog writes the room's name and grade into Header.
    /// </summary>
    public class RoomHeader : MonoBehaviour
    {
        [SerializeField] private Text _header;

        public Text Header
        {
            get { return _header; }
        }
    }
}
