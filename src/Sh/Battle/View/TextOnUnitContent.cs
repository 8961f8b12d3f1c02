/*
 * Styles a floating text label from a theme picked by id: font size, text color, outline color and
 * whether the back image shows all come from that theme.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.Battle.View
{
    public class TextOnUnitContent : MonoBehaviour
    {
        [SerializeField]
        private Text _label;
        [SerializeField]
        private Image _textBackImage;
        [SerializeField]
        private List<ColorTheme> _themes;

        public void Init(string text, string themeId)
        {
            // An id with no match gets a fresh ColorTheme holding the field defaults below, not
            // the list's entry whose id is default.
            ColorTheme theme = GetTheme(themeId);

            _label.text = text;
            _label.fontSize = theme._fontSize;
            _label.color = Palette.GetColor(theme._textColor);
            _textBackImage.gameObject.SetActive(theme._showBack);

            // The outline is optional; without one, only the label itself is styled.
            Outline outline = _label.GetComponent<Outline>();
            if (outline != null)
            {
                outline.effectColor = Palette.GetColor(theme._outlineColor);
            }
        }

        private ColorTheme GetTheme(string id)
        {
            // Linear scan; when ids are duplicated, the first one in the list wins.
            foreach (ColorTheme theme in _themes)
            {
                if (theme._id == id)
                {
                    return theme;
                }
            }

            return new ColorTheme();
        }

        [System.Serializable]
        private class ColorTheme
        {
            public string _id = "default";
            public int _fontSize = 80;
            public Palette.Battle _textColor;
            public bool _showBack = false;
            public Palette.Battle _outlineColor = Palette.Battle.Outline;
            public string _anim = string.Empty;
        }
    }
}
