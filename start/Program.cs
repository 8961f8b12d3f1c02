using Sh;
using Sh.ServerInteraction;
using UnityEngine;

namespace Start
{
    /// <summary>
    /// Plays the Unity player's part for the game: keeps the server url the game is to reach,
    /// creates the scene's root object carrying Main, then runs frames.
    /// Usage: Start &lt;server url&gt; [frames]; without a frame count it runs until the game quits.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                System.Console.Error.WriteLine("usage: Start <server url> [frames]");
                return 2;
            }

            SharedData.Common.SaveString(GameUrls.LastServerUrlKey, args[0]);
            int frames = args.Length > 1 ? int.Parse(args[1]) : 0;

            new GameObject("Main").AddComponent<Sh.Main>();
            PlayerLoop.Run(() => frames > 0 && Time.frameCount >= frames);
            return 0;
        }
    }
}
