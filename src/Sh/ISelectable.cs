using UnityEngine;

namespace Sh
{
    /// <summary>
    /// A location object the player can tap (a decoration, a defence, an event's boss).
    /// </summary>
    public interface ISelectable
    {
        GameObject gameObject { get; }

        bool ContainsPoint(Vector2 screenPosition);

        void Select();
    }
}
