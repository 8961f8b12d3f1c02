using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Clans
{
    /// <summary>
    /// Helpers of the clan dialogs: a new clan's starting emblem and the name of an entry policy.
    /// </summary>
    public static class ClanUtils
    {
        /// <summary>
        /// One frame, back, icon and icon colour picked at random from the clan settings.
        /// </summary>
        public static ClanInfo.Types.ClanEmblem CreateRandomEmblem()
        {
            return new ClanInfo.Types.ClanEmblem(
                _frameId: PickRandom(DataHelper.Clans.GetEmblemFrames()).Id,
                _backId: PickRandom(DataHelper.Clans.GetEmblemBacks()).Id,
                _iconId: PickRandom(DataHelper.Clans.GetEmblemIcons()).Id,
                _iconColorId: PickRandom(DataHelper.Clans.GetEmblemColors()).Id);
        }

        private static T PickRandom<T>(IList<T> items)
        {
            return items[UnityEngine.Random.Range(0, items.Count)];
        }

        public static string GetClanTypeLocalization(ClanInvitePolicy policy)
        {
            return Localization.Get("LID.Clans.InvitePolicy." + policy);
        }
    }
}
