namespace Sh
{
    /// <summary>
    /// Amounts and limits of a location's resources, with a notice for each change; what the
    /// resource bars show.
    /// </summary>
    public interface IResourcesSource
    {
        event LocationResourcesCollection.ResourceChangedDelegate OnResourceChanged;
        ResourcesCollection Current { get; }
        ResourcesCollection Max { get; }
    }
}
