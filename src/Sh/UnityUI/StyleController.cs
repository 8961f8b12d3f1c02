/*
 * Keeps a stack of styles with Default always at the bottom and the most recently pushed style
 * current. Each push or pop re-applies the current style to every IStyleProvider under the GUI
 * holder, inactive ones included.
 */
using System.Collections.Generic;
using Sh.UI;
using UnityEngine;

namespace Sh.UnityUI
{
    public class StyleController : MonoBehaviour, IStyleController
    {
        private readonly List<StyleType> _styles = new List<StyleType>(1) {StyleType.Default};

        private StyleType CurrentStyle
        {
            get { return _styles[_styles.Count - 1]; }
        }

        private void Apply()
        {
            foreach (var item in UIUtils.GuiHolder.GetComponentsInChildren<IStyleProvider>(true))
                ApplyCurrentStyle(item);
        }

        public StyleType GetCurrentStyle()
        {
            return CurrentStyle;
        }

        public void ApplyCurrentStyle(IStyleProvider provider)
        {
            provider.ApplyStyle(CurrentStyle);
        }

        public void PushStyle(StyleType style)
        {
            if (style == StyleType.Default)
                return;
            // Duplicates are ignored, so a single pop removes a style completely. Popping a style
            // below the top leaves the current style unchanged, but it is still re-applied.
            if (_styles.Contains(style))
                return;
            _styles.Add(style);
            Apply();
        }

        public void PopStyle(StyleType style)
        {
            if (_styles.Count == 1 || style == StyleType.Default)
                return;
            _styles.Remove(style);
            Apply();
        }
    }
}
