/*
 * Passes text and color through to one inspector-assigned Text label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Helpers
{
    public class TextSetter : MonoBehaviour
    {
        [SerializeField]
        private Text _label;

        public void SetText(string text)
        {
            _label.text = text;
        }

        public void SetColor(Color color)
        {
            _label.color = color;
        }
    }
}
