/*
 * Creates an IProjectFactory, letting each project supply its own settings.
 */
namespace Sh.MultiProject
{
    public interface IProjectFactoryProvider
    {
        IProjectFactory CreateProjectFactory();
    }
}
