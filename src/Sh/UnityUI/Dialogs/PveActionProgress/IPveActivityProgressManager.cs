using System;
using System.Collections.Generic;
using Sh.Settings;
using Sh.UnityUI.Screens.BattleMap;

namespace Sh.UnityUI.Dialogs.PveActionProgress
{
    /// <summary>
    /// Progress of a PvE activity on the battle map (the invasions, a festival travel zone): its
    /// rewards, its icon and HUD, refreshed by the timed updates it is registered for.
    /// </summary>
    public interface IPveActivityProgressManager : ITimeDependentBehaviour
    {
        void SetRefreshAction(Action refresh);

        void SetPveActivityIcon(PveActivityIcon icon);

        bool NeedShowPveIcon();

        IList<VisualReward> ExtractRewards(bool unique);

        void SetSelectedZoneId(int zoneId);

        void Destroy();
    }
}
