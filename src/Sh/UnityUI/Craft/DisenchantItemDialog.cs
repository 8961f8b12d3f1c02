using Sh.Settings;
using Sh.Utils;
using UnityEngine;

namespace Sh.UnityUI.Craft
{
    /// <summary>
    /// The disenchant confirmation; names the items in their rarity's colour.
    /// </summary>
    public class DisenchantItemDialog : BaseDialog
    {
        /// <summary>
        /// The name in the rarity's colour, with the count when more than one item goes.
        /// </summary>
        public static string GetColoredItemName(string name, int count, Rarity rarity)
        {
            string color = ColorUtility.ToHtmlStringRGBA(RarityColors.GetColor(rarity));
            string text = count > 1 ? string.Format("{0} x{1}", name, count) : name;
            return string.Format("<color=#{0}>{1}</color>", color, text);
        }
    }
}
