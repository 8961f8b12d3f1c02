namespace Sh.Fps
{
    /// <summary>
    /// A named reading shown by the fps meter.
    /// </summary>
    public abstract class FpsMeterValue
    {
        public abstract string GetName();

        public abstract float GetCurrent();
    }
}
