using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// A mercenary's ability description with the icon of its ability type.
    /// </summary>
    public class MercenaryAbilityDescription : AbilityDescription
    {
        [SerializeField] private Image _abilityTypeIcon;
        [SerializeField] private SpriteStorage _abilityTypeIcons;

        public void SetAbilityTypeIcon(string iconId)
        {
            _abilityTypeIcon.sprite = _abilityTypeIcons.GetSprite(iconId);
        }
    }
}
