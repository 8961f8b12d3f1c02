namespace Sh.VisualEffects
{
    /// <summary>
    /// The point of the target an effect is placed at; stored as a number in serialized effects.
    /// </summary>
    public enum VisualEffectPlacementType
    {
        FX,
        AboveHead,
        Chest,
        Floor,
    }
}
