using UnityEngine;

namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// Describes the auto clicker good before purchase: its price in the game's resources.
    /// </summary>
    public class AutoClickerPurchaseInfoDialog : BaseDialog
    {
        [SerializeField] private PriceView _price;

        public void Init(AutoClickerGoodEntity good)
        {
            foreach (var pair in good.GetPrice())
            {
                _price.Init(pair.Key, pair.Value);
                return;
            }

            _price.gameObject.SetActive(false);
        }
    }
}
