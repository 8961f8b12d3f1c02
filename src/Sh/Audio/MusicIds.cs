/*
 * Names the audio id of the main theme.
 */
namespace Sh.Audio
{
    internal static class MusicIds
    {
        public static string MainTheme = "ambience";
    }
}
