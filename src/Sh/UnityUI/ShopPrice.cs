using Sh.Settings;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// One resource of a good's price on its shop card: the resource's icon and the amount in the
    /// given colour.
    /// </summary>
    public class ShopPrice : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _value;

        public void Init(ResourceType type, int value, Color color)
        {
            _icon.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(type);
            _value.text = StringUtils.FormatInt(value);
            _value.color = color;
        }
    }
}
