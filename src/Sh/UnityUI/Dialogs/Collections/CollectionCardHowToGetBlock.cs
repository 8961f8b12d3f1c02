/*
 * One row of the card info dialog showing a way to get a card. SetIcon looks the sprite up by name
 * in the shared icon storage, and SetText sets the caption.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Collections
{
    public class CollectionCardHowToGetBlock : MonoBehaviour
    {
        [SerializeField]
        private Image _sourceImage;

        [SerializeField]
        private Text _sourceLabel;

        public void SetIcon(string iconName)
        {
            _sourceImage.sprite = Main.Instance.SpriteStorages.CollectionHowToGetIcons.GetSprite(iconName);
        }

        public void SetText(string text)
        {
            _sourceLabel.text = text;
        }
    }
}
