namespace Sh.UnityUI.LocationObjectsElements
{
    /// <summary>
    /// Over a unit in a training room: time left of its training cycle.
    /// </summary>
    public class UnitTrainTime : UnitWorkTimer
    {
    }
}
