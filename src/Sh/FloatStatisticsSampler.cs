namespace Sh
{
    /// <summary>
    /// Average, minimum and maximum of the samples added so far.
    /// </summary>
    public class FloatStatisticsSampler
    {
        private int _count;
        private double _sum;
        private float _min;
        private float _max;

        public void AddSample(float value)
        {
            _min = _count == 0 ? value : System.Math.Min(_min, value);
            _max = _count == 0 ? value : System.Math.Max(_max, value);
            _sum += value;
            _count++;
        }

        /// <summary>
        /// False until the first sample.
        /// </summary>
        public bool IsValid()
        {
            return _count > 0;
        }

        public float GetAverage()
        {
            return _count == 0 ? 0f : (float) (_sum / _count);
        }

        public float GetMin()
        {
            return _min;
        }

        public float GetMax()
        {
            return _max;
        }
    }
}
