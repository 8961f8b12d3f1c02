using Sh;
using Sh.ServerInteraction;
using UnityEngine;

namespace Start
{
    /// <summary>
    /// Plays the Unity player's part for the game: keeps the server url the game is to reach,
    /// creates the scene's root object carrying Main, then runs frames.
    /// Usage: Start &lt;server url&gt; [frames]; without a frame count it runs until the game quits.
    /// Start &lt;server url&gt; --battle-tests plays the engine editor's part for the battle test cases:
    /// once the game has started, each case runs and its description and result are printed.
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
            if (args.Length > 1 && args[1] == "--battle-tests")
            {
                return RunBattleTests();
            }

            int frames = args.Length > 1 ? int.Parse(args[1]) : 0;

            CreateMainScene();
            PlayerLoop.Run(() => frames > 0 && Time.frameCount >= frames);
            return 0;
        }

        private const string AudioSystemSceneValues =
            "{\"_soundSourcesCount\": 8, \"_soundSources3DCount\": 4, \"_sameSoundsThresholdMilliseconds\": 100, " +
            "\"_volumeScaleSmall\": 0.5, \"_volumeScaleMedium\": 0.75, \"_volumeScaleBig\": 1.0}";

        private static int RunBattleTests()
        {
            bool done = false;
            CreateMainScene();
            Sh.Main.Instance.SceneController.OnGameInitComplete += () =>
                BattleTest.BattleTestRunner.RunAll(System.Console.WriteLine, () => done = true);
            PlayerLoop.Run(() => done);
            return 0;
        }

        /// <summary>
        /// The main scene's content that the game looks up by name (its canvases, the UI camera,
        /// the holder of the screens), then the root object carrying Main. The scene's objects are
        /// engine content: placeholders whose components come on first request.
        /// </summary>
        public static void CreateMainScene()
        {
            foreach (string name in new[] { "MainCanvas", "LocationUICanvas", "TutorialLocationUICanvas", "LocationEditorUICanvas", "GuiHolder" })
            {
                new GameObject(name, typeof(RectTransform)).isPlaceholder = true;
            }
            new GameObject("MainCanvasCamera").AddComponent<Camera>();

            // The root object and its audio system with the values the scene gives it; both wake
            // when the object is activated, the audio system first.
            GameObject root = new GameObject("Main");
            root.SetActive(false);
            JsonUtility.FromJsonOverwrite(AudioSystemSceneValues, root.AddComponent<Sh.Audio.AudioSystem>());
            // Its collections of sprites, materials and ability descriptions come filled with blank content.
            root.isPlaceholder = true;
            root.AddComponent<Sh.UI.MaterialsCollection>();
            root.AddComponent<Sh.UI.SpriteStoragesCollection>();
            root.AddComponent<Sh.UI.AbilityDescriptionFactoryContainer>();
            root.isPlaceholder = false;
            root.AddComponent<Sh.Main>();
            root.SetActive(true);
        }
    }
}
