using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// One row of a unit's parameters: an icon, the parameter's name and its value.
    /// </summary>
    public class ParameterSlot : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _name;
        [SerializeField] private Text _value;

        /// <summary>
        /// The icon is looked up by its id among the stat icons.
        /// </summary>
        public void Init(string iconId, string parameterName, string value)
        {
            Init(Main.Instance.SpriteStorages.StatIcons.GetSprite(iconId), parameterName, value);
        }

        public void Init(Sprite icon, string parameterName, string value)
        {
            _icon.sprite = icon;
            _name.text = parameterName;
            _value.text = value;
        }

        /// <summary>
        /// Empties the row before it is filled again.
        /// </summary>
        public void Reset()
        {
            _icon.sprite = null;
            _name.text = string.Empty;
            _value.text = string.Empty;
        }
    }
}
