/*
 * A button that tints every Graphic under its target graphic, or under itself when no target is
 * set, rather than a single graphic. Each state transition collects those graphics again, picks
 * the color for the new state and cross-fades all of them to it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI
{
    public class MultiImageButton : Button
    {
        private Graphic[] _graphics;
        
        protected void RefreshGraphics()
        {
            var content = targetGraphic == null ? transform : targetGraphic.transform;
            // Collected again on every transition, so graphics added or enabled since the last one
            // are included; the search covers the root and skips inactive objects.
            _graphics = content.GetComponentsInChildren<Graphic>();
        }

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            RefreshGraphics();

            Color targetColor;

            switch (state)
            {
                case SelectionState.Normal:
                    targetColor = colors.normalColor;
                    break;
                case SelectionState.Highlighted:
                    targetColor = colors.highlightedColor;
                    break;
                case SelectionState.Pressed:
                    targetColor = colors.pressedColor;
                    break;
                case SelectionState.Disabled:
                    targetColor = colors.disabledColor;
                    break;
                // Any state not listed above gets black.
                default:
                    targetColor = Color.black;
                    break;
            }

            if (gameObject.activeInHierarchy)
            {
                switch (transition)
                {
                    case Transition.None:
                        break;
                    case Transition.ColorTint:
                        ColorTween(targetColor * colors.colorMultiplier, instant);
                        break;
                    // Sprite swap and animation transitions throw NotSupportedException while the
                    // object is active.
                    default:
                        throw new NotSupportedException();
                }
            }
        }
        
        private void ColorTween(Color targetColor, bool instant)
        {
            foreach (var broadcast in _graphics)
            {
                // An instant transition uses a zero duration; the fade ignores time scale and
                // includes alpha.
                broadcast.CrossFadeColor(targetColor, instant ? 0f : colors.fadeDuration, true, true);
            }
        }
    }
}
