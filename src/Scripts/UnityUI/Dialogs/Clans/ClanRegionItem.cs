/*
 * Immutable data for one region row: the locale, the callback to run when it is picked, and
 * whether it is the current choice.
 */
namespace Scripts.UnityUI.Dialogs.Clans
{
    using System;
    using Sh.Settings;

    public class ClanRegionItem
    {
        public readonly Locale Region;
        public readonly Action<Locale> SelectAction;
        public readonly bool IsSelected;
        
        public ClanRegionItem(Locale region, Action<Locale> selectAction, bool isSelected)
        {
            Region = region;
            SelectAction = selectAction;
            IsSelected = isSelected;
        }
    }
}
