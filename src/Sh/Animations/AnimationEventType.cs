using System.Collections.Generic;

namespace Sh.Animations
{
    /// <summary>
    /// Events of a skeleton animation: its start, end and completion, and the named events keyed
    /// in the animation (one instance per name, so they can be listened to by identity).
    /// </summary>
    public class AnimationEventType
    {
        private static readonly Dictionary<string, AnimationEventType> ByName = new Dictionary<string, AnimationEventType>();

        public static readonly AnimationEventType START = new AnimationEventType("start");
        public static readonly AnimationEventType END = new AnimationEventType("end");
        public static readonly AnimationEventType COMPLETED = new AnimationEventType("completed");
        public static readonly AnimationEventType ACTION = GetByName("action");

        public string Type { get; private set; }

        private AnimationEventType(string name)
        {
            Type = name;
        }

        public static AnimationEventType GetByName(string name)
        {
            AnimationEventType result;
            if (!ByName.TryGetValue(name, out result))
            {
                result = new AnimationEventType(name);
                ByName[name] = result;
            }
            return result;
        }

        public override string ToString()
        {
            return Type;
        }
    }
}
