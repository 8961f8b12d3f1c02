using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// A chest's content line for equipment of a rarity: the rarity's name in its colour.
    /// </summary>
    public class ChestRewardEquipment : MonoBehaviour
    {
        [SerializeField] private Text _text;

        public static string GetLocalizedEquipmentDescription(Rarity rarity)
        {
            return Localization.Get(string.Format("LID.Craft.Rarity.{0}", rarity));
        }

        public void Init(Rarity rarity, string amount)
        {
            _text.text = string.Format("{0} {1}", amount, GetLocalizedEquipmentDescription(rarity));
            _text.color = Utils.RarityColors.GetColor(rarity, Utils.SlotColorType.Text);
        }
    }
}
