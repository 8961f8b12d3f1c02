/*
 * Supplies timing for the portioned craft-piece diffuse process. The base time is derived from the
 * pieces in the diffuse state. The reduction coefficient combines the room workers' bonus with the
 * location feature's integrated time reduction, when that feature is present.
 */
using Sh.ServerInteraction;
using Sh.UnityUI.Dialogs.Gemstones.CraftPieceProcessing;
using Sh.Settings;

namespace Sh.Rooms.Gemstomes
{
    public class GemstoneRoomPortionedProcessDataSupplier : RoomPortionedProcess.IDataSupplier
    {
        private readonly GemstonesRoomDiffuseState _diffuseState;
        private readonly WorkersContainer _workers;

        public GemstoneRoomPortionedProcessDataSupplier(GemstonesRoomDiffuseState diffuseState,
            WorkersContainer workers)
        {
            _diffuseState = diffuseState;
            _workers = workers;
        }

        public int GetBaseTime()
        {
            return CraftPiecesDiffuseUtils.GetTime(_diffuseState.CraftPieces);
        }

        /// <summary>
        /// The two parts are added together: a worker coefficient of 0.2 and a feature reduction of
        /// 0.1 give 0.3.
        /// </summary>
        public double GetReductionCoefficient()
        {
            double coefficient = BonusCoefficientManager.CalculateCraftTimeReductionCoefficient(_workers);
            if (Main.Instance.Session.Features.HasFeature(LocationFeature.Types.FeatureType.CRAFT_PIECE_DIFFUSE_TIME_REDUCTION))
            {
                TimeReductionFeatureIntegrator timeReductionFeatureIntegrator = Main.Instance.Session.Features.GetFeature<TimeReductionFeatureIntegrator>(LocationFeature.Types.FeatureType.CRAFT_PIECE_DIFFUSE_TIME_REDUCTION);
                coefficient += timeReductionFeatureIntegrator.GetIntegratedTimeReduction();
            }
            return coefficient;
        }
    }
}
