using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;

namespace Sh.Trophy
{
    /// <summary>
    /// The location's trophies state as the server sends it (location load, scout, trophy state
    /// updates): the pedestals of the trophy room and the trophies on them.
    /// </summary>
    public class TrophyManager
    {
        public event Action PedestalChanged;

        public Dictionary<int, TrophyPedestal> Pedestals { get; private set; }

        private TrophiesInfo _info;

        public TrophyManager()
        {
            Pedestals = new Dictionary<int, TrophyPedestal>();
        }

        public void Init(TrophiesInfo info)
        {
            _info = info;
            if (PedestalChanged != null)
                PedestalChanged();
        }

        public bool HasTrophyOnPedestal(int trophyId)
        {
            return Pedestals.Values.Any(p => p.TrophyId == trophyId);
        }

        /// <summary>
        /// A pedestal given by a reward opens at once, before the server's next trophy state.
        /// </summary>
        public void ForceOpenPedestal(int pedestalId)
        {
            TrophyPedestal pedestal;
            if (Pedestals.TryGetValue(pedestalId, out pedestal))
                pedestal.IsOpen = true;
            else
                Pedestals[pedestalId] = new TrophyPedestal(pedestalId, null, true);
            if (PedestalChanged != null)
                PedestalChanged();
        }

        public void Dispose()
        {
            PedestalChanged = null;
            Pedestals.Clear();
        }
    }
}
