/*
 * Base for components that restyle themselves. In Awake, each one asks the global style
 * controller, if there is one, to apply the current style.
 */
using UnityEngine;

namespace Sh.UnityUI
{
    public abstract class StyleProvider : MonoBehaviour, IStyleProvider
    {
        protected virtual void Awake()
        {
            var sc = Main.Instance.GuiManager.Styles;
            if (sc != null)
                sc.ApplyCurrentStyle(this);
        }

        public abstract void ApplyStyle(StyleType style);
    }
}
