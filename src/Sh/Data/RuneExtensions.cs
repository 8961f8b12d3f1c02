/*
 * Adds an extension that fetches a rune's transformation group by its GroupId through
 * DataHelper.Runes.
 */
using BattleEmulation;
using Sh.Settings;

namespace Sh.Data
{
    public static class RuneExtensions
    {
        public static RuneTransformationGroup GetGroup(this Rune rune)
        {
            return DataHelper.Runes.GetGroup(rune.GroupId);
        }
    }
}
