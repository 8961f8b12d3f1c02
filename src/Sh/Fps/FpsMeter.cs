namespace Sh.Fps
{
    /// <summary>
    /// Counts the frames and tells the frame rate: frames per second measured over the last
    /// second, smoothed.
    /// </summary>
    public class FpsMeter
    {
        private readonly FramesCount _frames = new FramesCount();
        private readonly FpsMeterValue _fps;

        public FpsMeter()
        {
            _fps = new FpsMeterLerpedValue(new FpsMeterValueChangesPerSecond(_frames, true));
        }

        public void Update()
        {
            _frames.Count++;
        }

        public float GetFps()
        {
            return _fps.GetCurrent();
        }

        private class FramesCount : FpsMeterValue
        {
            public long Count;

            public override string GetName()
            {
                return "fps";
            }

            public override float GetCurrent()
            {
                return Count;
            }
        }
    }
}
