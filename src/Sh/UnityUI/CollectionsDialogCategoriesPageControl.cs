using System;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The category tabs of the collections dialog (its pages: collections, quests, shop, rating).
    /// </summary>
    public class CollectionsDialogCategoriesPageControl : PageControl
    {
        public enum CategoryType
        {
            Collections,
            Quests,
            Shop,
            Rating
        }

        /// <summary>
        /// One tab as the dialog's prefab sets it: its category and its icon.
        /// </summary>
        [Serializable]
        public class CategoryTabSettings
        {
            public CategoryType Type;
            public Sprite Icon;

            public string GetTutorialName()
            {
                return "collections_category_" + Type;
            }
        }
    }
}
