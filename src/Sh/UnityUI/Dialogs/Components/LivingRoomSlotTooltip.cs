using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Components
{
    /// <summary>
    /// Explains a state of a living room's slot (waiting for a pair, breeding cooldown, pregnancy).
    /// </summary>
    public class LivingRoomSlotTooltip : BaseTooltip
    {
        [SerializeField] private Text _text;

        public void Init(string text)
        {
            _text.text = text;
        }
    }
}
