using Sh.Settings;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// A category tab of the castle customising dialog. Its tutorial name is the one quest
    /// navigation points its arrow at.
    /// </summary>
    public class CustomizeCastleCategoryButton : MonoBehaviour
    {
        public static string GetTutorialName(CustomizeCastleType category)
        {
            return "customize_category_" + category;
        }
    }
}
