namespace Sh.UnityUI.LocationObjectsElements
{
    /// <summary>
    /// Over a breeding pair's woman: time left until the pair is done.
    /// </summary>
    public class UnitsBreedingTime : UnitWorkTimer
    {
    }
}
