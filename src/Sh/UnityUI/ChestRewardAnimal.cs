using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// A chest's content line for an animal: its name and icon.
    /// </summary>
    public class ChestRewardAnimal : MonoBehaviour
    {
        [SerializeField] private Text _name;
        [SerializeField] private Image _icon;

        public void Init(int animalId)
        {
            var animal = DataHelper.Animals.GetById(animalId);
            if (animal == null)
            {
                return;
            }

            _name.text = Localization.Get(animal.DefaultNameLID);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(animal.Icon);
        }
    }
}
