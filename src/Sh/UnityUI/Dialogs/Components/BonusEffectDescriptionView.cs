/*
 * Shows one bonus effect line: an icon looked up by name in the sprite storage, a description and
 * a value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Components
{
    public class BonusEffectdescriptionView : MonoBehaviour
    {
        [SerializeField]
        private Image _icon = default;
        [SerializeField]
        private Text _description = default;
        [SerializeField]
        private Text _value = default;
        [SerializeField]
        private SpriteStorage _spriteStorage = default;

        public void Init(string icon, string description, string value)
        {
            var iconResource = _spriteStorage.GetSprite(icon);
            // If no sprite exists for the name, the icon keeps its current sprite rather than
            // being cleared.
            if (iconResource != null)
            {
                _icon.sprite = iconResource;
            }

            _description.text = description;
            _value.text = value;
        }
    }
}
