using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using Logger = Sh.Utils.Log.Logger;

namespace BattleTest
{
    /// <summary>
    /// Builds the units of a test battle and asks the server to set the battle up.
    /// </summary>
    public static class BattleTestHelper
    {
        /// <summary>
        /// Sends the custom battle request; onBattle gets the server's battle.
        /// </summary>
        public static void StartBattle(BattleTestSettings settings, Action<AttackResultResponse> onBattle)
        {
            var request = new ExtendedGameRequest<StartCustomBattleRequest>(BaseRequest.Types.Type.START_CUSTOM_BATTLE,
                StartCustomBattleRequest.Cmd,
                new StartCustomBattleRequest(settings.AttackerUnits, settings.DefenderUnits, null, null, null, null, null));
            request.SetCustomCompleteDelegate(AttackResultResponse.Cmd, onBattle,
                error => Logger.Error("BattleTestHelper.StartBattle: " + error),
                response => Logger.Error("BattleTestHelper.StartBattle: unexpected response " + response.Type));
            ServerConnector.Instance.Send(request);
        }

        public static StartCustomBattleRequest.Types.CustomBattleUnit CreateMob(int mobId, int mobLevel, int waveNum)
        {
            return new StartCustomBattleRequest.Types.CustomBattleUnit(new MobLevel(mobId, mobLevel), null, null, null, null, null, waveNum);
        }

        /// <summary>
        /// stats: "STAT/value" pairs, e.g. "FIGHTER/100, HEALTH/10000"; items and abilities: ids,
        /// comma-separated; any of them may be empty.
        /// </summary>
        public static StartCustomBattleRequest.Types.CustomBattleUnit CreateUnit(string stats, string items, string abilities, int waveNum)
        {
            var statValues = Split(stats).Select(s =>
            {
                var parts = s.Split('/');
                return new UnitStatValue((UnitStat) Enum.Parse(typeof(UnitStat), parts[0].Trim()), float.Parse(parts[1].Trim(), System.Globalization.CultureInfo.InvariantCulture));
            }).ToList();
            var equipmentIds = Split(items).Select(int.Parse).ToList();
            var abilityRefs = Split(abilities).Select(a => new AbilityRef(int.Parse(a), null)).ToList();
            return new StartCustomBattleRequest.Types.CustomBattleUnit(null, null, null, equipmentIds, abilityRefs, statValues, waveNum);
        }

        private static IEnumerable<string> Split(string list)
        {
            return (list ?? string.Empty).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0);
        }
    }
}
