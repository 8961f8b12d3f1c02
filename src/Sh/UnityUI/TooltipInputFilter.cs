/*
 * Click handler that hides its tooltip, if Init set one, and destroys its own game object in every
 * case.
 */
using UnityEngine;

namespace Sh.UnityUI
{
    public class TooltipInputFilter : MonoBehaviour
    {
        private BaseTooltip _tooltip;

        public void Init(BaseTooltip tooltip)
        {
            _tooltip = tooltip;
        }

        public void OnClick()
        {
            if (_tooltip != null)
            {
                _tooltip.Hide();
            }
            Destroy(gameObject);
        }
    }
}
