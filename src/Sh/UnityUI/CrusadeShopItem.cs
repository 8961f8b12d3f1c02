/*
 * Two public entry points fill the parts that depend on the kind of good: a spell shows its icon
 * and count, while a mercenary hides both. Both then go through one private Init for the bought
 * mark, the diamond price and the click. The cell keeps no state, so it can be filled again for
 * another good.
 */
using System;
using Sh.Crusade;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// One cell of the crusade shop: a spell good (icon, name, how many) or a mercenary (name),
    /// its price in the crusade's diamonds, and a bought mark; a click calls the given action.
    /// </summary>
    public class CrusadeShopItem : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _name;
        [SerializeField] private Text _count;
        [SerializeField] private PriceView _price;
        [SerializeField] private GameObject _bought;
        [SerializeField] private Button _button;

        public void InitSpell(CrusadeEntityManager crusade, CrusadeSpellShopItem item, Action onClick)
        {
            // The spell is looked up by the item's SpellId, and its icon comes from the shared
            // icon set.
            var spell = DataHelper.Crusade.GetSpell(item.SpellId);
            _icon.gameObject.SetActive(true);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(spell.Icon);
            _name.text = Localization.Get(spell.Name);
            _count.gameObject.SetActive(true);
            // For example, a spell count of 3 shows "x3".
            _count.text = "x" + item.GetSpellCount();
            Init(crusade, item.GetPriceInDiamonds(), item.IsBought, onClick);
        }

        public void InitMercenary(CrusadeEntityManager crusade, CrusadeMercenaryShopItem item, Action onClick)
        {
            _icon.gameObject.SetActive(false);
            _name.text = Localization.Get(item.MercenaryEntry.Unit.Name);
            _count.gameObject.SetActive(false);
            Init(crusade, item.GetPriceInDiamonds(), item.IsBought, onClick);
        }

        private void Init(CrusadeEntityManager crusade, int priceInDiamonds, bool isBought, Action onClick)
        {
            _bought.SetActive(isBought);
            // Once bought, the price is hidden but still initialised.
            _price.gameObject.SetActive(!isBought);
            _price.Init(crusade, ResourceType.DIAMOND, priceInDiamonds);
            // Clearing the listeners first makes a reused cell call only its latest action, not
            // every action it was given before.
            _button.onClick.RemoveAllListeners();
            _button.onClick.AddListener(() => onClick());
        }
    }
}
