/*
 * Shows one reward as the resource's game-style sprite and its count, with a single leading space
 * before the number.
 */
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {
    public class ResourceReward : MonoBehaviour {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _countText;

        public void Init(ResourceType type, int count) {
            _icon.sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(type);
            _countText.text = " " + count;
        }
    }
}
