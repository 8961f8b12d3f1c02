/*
 * Editor's idle state: the base behaviour unchanged, so a click selects a room.
 */
using UnityEngine;

namespace Sh.LocationState
{
    public class EditorStateDefault : EditorStateBase
    {
        public EditorStateDefault()
        {
        }
    }
}
