namespace Sh {
    /// <summary>
    /// Marks present data that comes from the settings alone (a present that can be bought).
    /// </summary>
    public interface IPresenterStaticData {
    }
}
