/*
 * Holds the most recent battle result, which is null until Set is first called, and pushes each
 * new value to OfferDisplay as it is stored.
 */
using Sh.Offers;
using Sh.ServerInteraction;
using UnityEngine;

namespace Sh.Battle
{
    public class LastBattleResultHolder
    {
        private BattleResult _value;

        public BattleResult Get()
        {
            return _value;
        }

        public void Set(BattleResult value)
        {
            _value = value;
            OfferDisplay.SetLastBattleResult(_value);
        }
    }
}
