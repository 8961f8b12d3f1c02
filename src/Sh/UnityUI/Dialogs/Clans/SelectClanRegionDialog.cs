using System;
using System.Collections.Generic;
using System.Linq;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.Settings;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Clans
{
    using Locale = Sh.Settings.Locale;

    /// <summary>
    /// The list of regions (locales) a clan can belong to; the current one is marked and a click
    /// hands the chosen one back.
    /// </summary>
    public class SelectClanRegionDialog : BaseDialog
    {
        [SerializeField]
        private ClanRegionsCarousel _carousel;

        public void Init(Locale current, Action<Locale> onSelected)
        {
            List<ClanRegionItem> items = DataHelper.Locales.GetAll()
                .Select(locale => new ClanRegionItem(locale, onSelected, current != null && locale.Id == current.Id))
                .ToList();
            _carousel.Init(items);
        }
    }
}
