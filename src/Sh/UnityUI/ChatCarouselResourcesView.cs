using Sh.Settings;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// A resource amount in a chat entry: the resource's icon and the amount.
    /// </summary>
    public class ChatCarouselResourcesView : MonoBehaviour {
        [SerializeField]
        Image _icon;

        [SerializeField]
        Text _count;

        public void Init(ResourceType type, int count) {
            _icon.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(type);
            _count.text = StringUtils.FormatInt(count);
        }
    }
}
