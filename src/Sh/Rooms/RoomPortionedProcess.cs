using System;
using Sh.ServerInteraction;

namespace Sh.Rooms
{
    /// <summary>
    /// A timed room process (construction, craft, spell production...) whose speed can change while
    /// it runs. The part of the work done so far is kept as a portion of the whole (0..1) together
    /// with the server time it was last banked at; the time since then counts at the current
    /// reduction coefficient. Owners bank the portion before the coefficient changes.
    /// </summary>
    public class RoomPortionedProcess
    {
        public interface IDataSupplier
        {
            int GetBaseTime();
            double GetReductionCoefficient();
        }

        private readonly IDataSupplier _supplier;
        private int _startTime;
        private double _completedPortion;

        private RoomPortionedProcess(IDataSupplier supplier, int startTime, double completedPortion)
        {
            _supplier = supplier;
            _startTime = startTime;
            _completedPortion = completedPortion;
        }

        public static RoomPortionedProcess StartFromNow(IDataSupplier supplier)
        {
            return new RoomPortionedProcess(supplier, GameTime.ServerTime, 0);
        }

        public static RoomPortionedProcess CreateFromServer(IDataSupplier supplier, RoomProcessPortion portion)
        {
            var process = new RoomPortionedProcess(supplier, GameTime.ServerTime, 0);
            process.Load(portion);
            return process;
        }

        public void Load(RoomProcessPortion portion)
        {
            _startTime = portion.StartTime;
            _completedPortion = portion.CompletedPortion;
        }

        public RoomProcessPortion Save()
        {
            return new RoomProcessPortion(_startTime, (float) _completedPortion);
        }

        /// <summary>
        /// The whole process time with the current reduction: 0.25 makes 100 s take 75 s.
        /// </summary>
        public int GetRealFullTime()
        {
            double coefficient = Math.Min(1, Math.Max(0, 1 - _supplier.GetReductionCoefficient()));
            return (int)Math.Ceiling(_supplier.GetBaseTime() * coefficient);
        }

        public int GetRealLeftTime()
        {
            return (int)Math.Ceiling((1 - GetCurrentPortion()) * GetRealFullTime());
        }

        public int GetBaseLeftTime()
        {
            return (int)Math.Ceiling((1 - GetCurrentPortion()) * _supplier.GetBaseTime());
        }

        /// <summary>
        /// Banks the work done since the last banking at the current speed.
        /// </summary>
        public void RecalculateCompletedPortion()
        {
            _completedPortion = GetCurrentPortion();
            _startTime = GameTime.ServerTime;
        }

        public void ClearCompletedPortion()
        {
            _completedPortion = 0;
            _startTime = GameTime.ServerTime;
        }

        private double GetCurrentPortion()
        {
            int fullTime = GetRealFullTime();
            if (fullTime <= 0)
                return 1;
            double portion = _completedPortion + (double)(GameTime.ServerTime - _startTime) / fullTime;
            return Math.Min(1, Math.Max(0, portion));
        }
    }
}
