/*
 * Battle map point with a click handler, an active check, an icon with its offset, and a title
 * transform.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI.BattleMap
{
    public interface IMapPointConcreteView
    {
        void HandleClick();

        Image Icon { get; }

        Vector2 IconOffset { get; }

        bool IsActive();

        RectTransform TitleTransform { get; }
    }
}
