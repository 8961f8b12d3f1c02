using System;
using Sh.ServerInteraction;

namespace Sh
{
    /// <summary>
    /// A festival's shop: one per shop id in the session, filled from the festival's content
    /// state and shown the way its visual settings say.
    /// </summary>
    public interface IFestivalShop : IShop
    {
        int Id { get; }
        LockableVoidEvent OnChanged { get; }
        Settings.FestivalShopVisual VisualSettings { get; }
        Settings.FestivalShopVisual.Types.Type VisualSettingsType { get; }
        void SetState(FestivalShopContentState state, int endTime);
        IShopGoodEntity GetFirstShopGood(Func<IShopGoodEntity, bool> predicate);
    }
}
