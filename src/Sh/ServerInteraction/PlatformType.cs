/*
 * Client platform codes, numbered from one.
 */
namespace Sh.ServerInteraction
{
    public enum PlatformType
    {
        WINDOWS_PLATFORM = 1,
        ANDROID_PLATFORM = 2,
        IOS_PLATFORM = 3,
    }
}
