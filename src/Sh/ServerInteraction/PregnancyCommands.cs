/*
 * A pair is reported to the server by its female and male ids. The server's answers arrive through
 * the Process methods, which look units up by id on the current location and skip a mother that is
 * not there. A status answer puts or refreshes a PregnancyComponent on the mother, and a birth
 * removes it, starts her cooldown and adds the child. Pair stats are only written to the log.
 */
using Sh.Rooms;
using Sh.Units;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Breeding traffic: a pair that reached the pregnant stage reports it; the server answers with
    /// the pregnancy's timing, and later with the child that is born.
    /// </summary>
    public static class PregnancyCommands
    {
        public static void SendPregnancyStatus(BreedersPair pair)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<PregnancyStatusRequest>(BaseRequest.Types.Type.PREGNANCY_STATUS,
                PregnancyStatusRequest.Cmd, new PregnancyStatusRequest(pair.Female.Id, pair.Male.Id)));
        }

        public static void ProcessPregnancy(BaseResponse response)
        {
            PregnancyStatusResponse status = response.GetExtension(PregnancyStatusResponse.Cmd);
            Unit mother = FindUnit(status.MotherId);
            if (mother == null)
            {
                return;
            }

            // A mother who is already pregnant keeps her component and is initialised again with
            // the new status, so repeated status answers do not add a second component.
            PregnancyComponent pregnancy = mother.GetPregnancy() ?? mother.gameObject.AddComponent<PregnancyComponent>();
            pregnancy.Init(status.Pregnancy);
        }

        /// <summary>
        /// The mother's pregnancy ends, her breeding cooldown of the throne's grade starts, and the
        /// child joins the location's units.
        /// </summary>
        public static void ProcessNewBorn(BaseResponse response)
        {
            NewBornResponse newBorn = response.GetExtension(NewBornResponse.Cmd);
            Unit mother = FindUnit(newBorn.MotherId);
            // The cooldown is set only when a pregnancy component is found. The child below is
            // still added when the mother is missing.
            if (mother != null && mother.GetPregnancy() != null)
            {
                // This is UnityEngine's Object.Destroy, which removes the component at the end of
                // the frame rather than immediately.
                Object.Destroy(mother.GetPregnancy());
                mother.PregnancyCooldown = new UnitEntry.Types.PregnancyCooldown(GameTime.ServerTime,
                    DataHelper.Breeding.GetBreedingCooldown(Game.Instance.Location.Rooms.GetThroneRoomGrade()));
            }

            if (Game.LocationExists() && newBorn.Child != null)
            {
                // RecountUnits runs after the addition so that the location's counts include the
                // newborn.
                Game.Instance.Location.Units.AddUnitFromEntry(newBorn.Child);
                Game.Instance.Location.UnitsCounter.RecountUnits();
            }
        }

        public static void ProcessPairsStats(BaseResponse response)
        {
            LivingRoomPairsResponse pairs = response.GetExtension(LivingRoomPairsResponse.Cmd);
            foreach (LivingRoomEntry.Types.Pair pair in pairs.PairsList)
            {
                Logger.Log("PregnancyCommands pair: male " + pair.MaleId + ", female " + pair.FemaleId + ", start " + pair.StartTime + ", duration " + pair.Duration);
            }
        }

        private static Unit FindUnit(int unitId)
        {
            // Without a location this returns null, which the callers treat the same as a missing
            // unit.
            return Game.LocationExists() ? Game.Instance.Location.Units.GetUnitById(unitId) : null;
        }
    }
}
