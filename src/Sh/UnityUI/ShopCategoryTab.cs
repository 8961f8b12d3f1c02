/*
 * A page-control tab for one shop category. It carries the category it stands for and shows a name
 * and a count of new goods. On activation it swaps the name colour between two palette entries and
 * toggles an outline. It also exposes a chests counter component, so other code can reach that
 * counter through the tab.
 */
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class ShopCategoryTab : PageControlTab
    {
        [SerializeField]
        Palette.Text _activeTextColor;
        [SerializeField]
        Palette.Text _nonActiveTextColor;
        [SerializeField]
        Text _newItemCount;
        [SerializeField]
        Text _categoryName;
        [SerializeField]
        Image _activeOutline;
        [SerializeField]
        Image _countImage;
        [SerializeField]
        Screens.MainScreenCounter _periodicChestsCounter;

        public CategoryType CategoryType { get; set; }
        public Screens.MainScreenCounter ChestsToOpenCounter { get { return _periodicChestsCounter; } }

        public void SetName(string value)
        {
            if (_categoryName != null)
                _categoryName.text = value;
        }

        public void SetNewGoodsCount(int count)
        {
            // A zero count hides both the number and its badge image.
            if (count == 0)
            {
                _newItemCount.enabled = false;
                _countImage.enabled = false;
            }
            else
            {
                _newItemCount.text = StringUtils.FormatInt(count);
            }
        }

        public override void SwitchActive(bool active)
        {
            // Base handling runs first. Then the name colour is taken from the active or inactive
            // palette entry, and the outline shows only while the tab is active.
            base.SwitchActive(active);

            // The name label is optional here, while the outline is always used.
            if (_categoryName != null)
                _categoryName.color = Palette.GetColor(active ? _activeTextColor : _nonActiveTextColor);

            _activeOutline.enabled = active;
        }
    }
}
