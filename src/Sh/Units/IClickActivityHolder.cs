namespace Sh.Units
{
    /// <summary>
    /// A unit component with a bubble the player can tap (a finished training, a grown child, a
    /// wish); of a unit's holders only the one of lowest priority value that has an activity shows.
    /// </summary>
    public interface IClickActivityHolder
    {
        ClickActivityPriority GetPriority();
        bool HasClickActivity();
        void SetVisible(bool visible);
        void RealizeClickActivity();
    }

    public enum ClickActivityPriority
    {
        TrainingComplete,
        Childhood,
        Wish
    }
}
