using UnityEngine;

namespace Sh.UnityUI.Screens
{
    /// <summary>
    /// A counter shown in several places at once (e.g. on both looks of the chat button): each
    /// count goes to all of its counters.
    /// </summary>
    public class CompositeMainScreenCounter : MainScreenCounter
    {
        [SerializeField] private MainScreenCounter[] _counters;

        public override void SetCount(int count)
        {
            foreach (MainScreenCounter counter in _counters)
            {
                counter.SetCount(count);
            }
        }
    }
}
