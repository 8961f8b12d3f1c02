/*
 * Shows a text counter on a reward slot. Display sets the text and activates the object, and Hide
 * deactivates it. RewardSlotCollection.GetCounterPrefab uses the serialized counter type to pick
 * this prefab.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Components.Rewards
{
    public class RewardSlotCounter : MonoBehaviour
    {
        [SerializeField]
        private SlotCounterType _type;
        
        [SerializeField]
        private Text _text;

        [SerializeField] private Image _coloredImage;

        public void Display(string value)
        {
            _text.text = value;

            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
        
        public SlotCounterType GetCounterType()
        {
            return _type;
        }

        public void Colorize(Color color)
        {
            // The tint image is optional; without one, Colorize does nothing.
            if (_coloredImage != null)
            {
                _coloredImage.color = color;
            }
        }
    }
}
