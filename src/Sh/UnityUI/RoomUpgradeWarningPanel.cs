using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The line under a room's upgrade dialog that informs or warns about the upgrade.
    /// </summary>
    public class RoomUpgradeWarningPanel : MonoBehaviour
    {
        [SerializeField] private Text _text;

        public void SetText(string text, Color color)
        {
            gameObject.SetActive(true);
            _text.text = text;
            _text.color = color;
        }
    }
}
