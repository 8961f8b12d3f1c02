namespace Sh.Fps
{
    /// <summary>
    /// A reading together with the average, minimum and maximum of its values, sampled on each
    /// Update.
    /// </summary>
    public class FpsMeterValueWithStatistics : FpsMeterValue
    {
        private readonly FpsMeterValue _target;
        private readonly FloatStatisticsSampler _stats = new FloatStatisticsSampler();

        public FpsMeterValueWithStatistics(FpsMeterValue target)
        {
            _target = target;
        }

        public override string GetName()
        {
            return _target.GetName();
        }

        public override float GetCurrent()
        {
            return _target.GetCurrent();
        }

        public FloatStatisticsSampler GetAdvancedStats()
        {
            return _stats;
        }

        public void Update()
        {
            _stats.AddSample(_target.GetCurrent());
        }
    }
}
