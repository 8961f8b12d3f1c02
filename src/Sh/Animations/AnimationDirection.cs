namespace Sh.Animations
{
    /// <summary>
    /// The side a skeleton faces, kept as the sign of its x scale.
    /// </summary>
    public class AnimationDirection
    {
        public static readonly AnimationDirection LEFT = new AnimationDirection(-1.0f);
        public static readonly AnimationDirection RIGHT = new AnimationDirection(1.0f);

        public float ScaleX { get; private set; }

        private AnimationDirection(float scaleX)
        {
            ScaleX = scaleX;
        }
    }
}
