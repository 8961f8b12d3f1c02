using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The header of a category in the crusade shop.
    /// </summary>
    public class CrusadeShopCategoryItem : MonoBehaviour
    {
        [SerializeField] private Text _name;

        public void Init(string categoryName)
        {
            _name.text = Localization.Get(categoryName);
        }
    }
}
