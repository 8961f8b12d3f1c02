using Sh.Settings;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The rarity tape of an item card: coloured and named after the rarity.
    /// </summary>
    public class EquipmentRarityView : MonoBehaviour
    {
        [SerializeField] private Image _tape;
        [SerializeField] private Text _name;

        public void InitForRune(Rarity rarity)
        {
            _tape.color = RarityColors.GetColor(rarity);
            _name.text = Localization.Get(string.Format("LID.Craft.Rarity.{0}", rarity));
        }
    }
}
