/*
 * Per-project factory that supplies a project-specific app key string.
 */
namespace Sh.MultiProject
{
    public interface IProjectFactory
    {
        string GetIronSourceAppKey();
    }
}
