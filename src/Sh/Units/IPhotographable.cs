using Sh.Animations;

namespace Sh.Units
{
    /// <summary>
    /// A figure the unit photographer can take a portrait of: a location unit, a battle unit or a
    /// bare skeleton.
    /// </summary>
    public interface IPhotographable
    {
        bool ShowWeapon { get; set; }
        UnitVisualController VisualController { get; }
        SkeletonAnimationComponent SkeletonAnimation { get; }
    }
}
