/*
 * Shop good with a name, icon, background state and optional bonus view states.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Sh.UnityUI
{
    public interface IMiscGoodEntity : IShopGoodEntity
    {
        string GetLocalizedName();
        string GetIconName();

        ShopGoodCommon.BackgroundStateView GetBackgroundState();

        /// <summary>
        /// This may return null, not only an empty sequence.
        /// </summary>
        [CanBeNull]
        IEnumerable<IShopGoodBonusViewState> GetBonusViewStates();
    }
}
