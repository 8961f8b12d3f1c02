namespace Sh.Animations
{
    /// <summary>
    /// A skeleton animation to play: its name and what follows it. A looping animation has itself
    /// as Next; a one-shot with a following animation is essential, so a new request waits until
    /// it completes.
    /// </summary>
    public class AnimationData
    {
        public static readonly AnimationData IDLE = new AnimationData("idle", true);
        public static readonly AnimationData IDLE_HEAD = new AnimationData("idle_head", true);
        public static readonly AnimationData WALK = new AnimationData("walk", true);
        public static readonly AnimationData WALK_SAD = new AnimationData("walk_sad", true);
        public static readonly AnimationData RUN = new AnimationData("run", true);
        public static readonly AnimationData RUN_PANIC = new AnimationData("run_panic", true);
        public static readonly AnimationData FUN = new AnimationData("fun", IDLE);
        public static readonly AnimationData ATTACK = new AnimationData("attack", IDLE);
        public static readonly AnimationData ATTACK_DOWN = new AnimationData("attack_down", IDLE);
        public static readonly AnimationData DEATH = new AnimationData("death", false);

        public string Name { get; private set; }
        public AnimationData Next { get; set; }
        public bool Essential { get; set; }

        public AnimationData(string name, bool loop)
        {
            Name = name;
            Next = loop ? this : null;
        }

        public AnimationData(string name, AnimationData next)
        {
            Name = name;
            Next = next;
            Essential = true;
        }
    }
}
