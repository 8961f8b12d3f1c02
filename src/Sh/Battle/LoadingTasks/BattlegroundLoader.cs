/*
 * Loads the battlefield prefab for a battle. A background id picks a scene name, a music track and
 * an optional post-load hook from a static table, and the boss flag decides whether the boss theme
 * replaces that music. StartLoading builds a bundle path specific to graphics quality and
 * platform, then starts a lightmapped prefab load. On completion the object gets its ambient
 * settings, a mirrored position, its scene name and its hook. The music then starts and the
 * caller's callback receives the object. Abort, or a new StartLoading call, cancels any load still
 * running.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Sh.Loading;
using Sh.Loading.Tasks;
using UnityEngine;
using Sh.Settings;

namespace Sh.Battle.LoadingTasks
{
    public class BattlegroundLoader : IBattlegroundLoaderImpl
    {
        private static string _bossPointAudioTheme = "Music_Battle_Boss";

        /// <summary>
        /// Keys are the ToString names of the travel point background enum, so a background id must
        /// match one of these names exactly. Only the forest and dungeon entries carry a post-load
        /// hook.
        /// </summary>
        private static readonly Dictionary<string, BattleSceneSettings> BattleBackgrounds =
            new Dictionary<string, BattleSceneSettings>
            {
                {
                    TravelPoint.Types.Background.FOREST.ToString(),
                    new BattleSceneSettings("Battle_Background_01", "Music_Battle_main", OnForestLoaded)
                },
                {
                    TravelPoint.Types.Background.DARK_FOREST.ToString(),
                    new BattleSceneSettings("Battle_Background_02", "Music_Battle_main")
                },
                {
                    TravelPoint.Types.Background.ELF_FOREST.ToString(),
                    new BattleSceneSettings("Battle_Background_03", "Music_Battle_main")
                },
                {
                    TravelPoint.Types.Background.VOLCANIC.ToString(),
                    new BattleSceneSettings("Battle_Background_04", "Music_Battle_main")
                },
                {
                    TravelPoint.Types.Background.ABANDONED_CITY.ToString(),
                    new BattleSceneSettings("Battle_Background_05", "Music_Battle_main")
                },
                {
                    TravelPoint.Types.Background.ICE_WASTELAND.ToString(),
                    new BattleSceneSettings("Battle_Background_06", "Music_Battle_main")
                },
                {
                    TravelPoint.Types.Background.SCORCHED_EARTH.ToString(),
                    new BattleSceneSettings("Battle_Background_07", "Music_Battle_main")
                },
                {
                    TravelPoint.Types.Background.TOURNEY_ARENA.ToString(),
                    new BattleSceneSettings("Battle_Background_08", "Music_Battle_Arena")
                },
                {
                    TravelPoint.Types.Background.CHINESE.ToString(),
                    new BattleSceneSettings("Battle_Background_09", "Music_Battle_main")
                },
                {
                    TravelPoint.Types.Background.CLAN_WAR.ToString(),
                    new BattleSceneSettings("Battle_Background_10", "Music_Battle_main")
                },
                {
                    TravelPoint.Types.Background.CRUSADE.ToString(),
                    new BattleSceneSettings("Battle_Background_11", "Music_Battle_main")
                },
                {
                    TravelPoint.Types.Background.NEW_YEAR.ToString(),
                    new BattleSceneSettings("Battle_Background_NY", "Music_Battle_main")
                },
                {
                    TravelPoint.Types.Background.EGYPT.ToString(),
                    new BattleSceneSettings("Battle_Background_Egypt", "Music_Battle_main")
                },
                {
                    TravelPoint.Types.Background.DUNGEON.ToString(),
                    new BattleSceneSettings("Battle_Background_Dungeon", "Music_Battle_main", OnDungeonLoaded)
                },
                {
                    TravelPoint.Types.Background.JUNGLE.ToString(),
                    new BattleSceneSettings("Battle_Background_Jungle", "Music_Battle_main")
                }
            };


        private readonly bool _isBossBattle;
        private readonly BattleSceneSettings _battleSceneSettings;

        private LoadPrefabWithLightmapTask _loadingTask;

        private System.Action<GameObject> _onLoaded;

        /// <summary>
        /// With a travel point id, the background and the boss flag both come from the travel map
        /// point. Otherwise the id is read straight from the initial state and the battle is not
        /// treated as a boss battle.
        /// </summary>
        public BattlegroundLoader(BattleData data)
        {
            string backgroundId;
            if (data.InitialState.HasTravelPointId)
            {
                var point = DataHelper.TravelMap.GetTravelPointById(data.InitialState.TravelPointId);
                backgroundId = point.BattleBackground.ToString();
                _isBossBattle = point.PointType == TravelPoint.Types.Type.BOSS;
            }
            else
            {
                backgroundId = data.InitialState.BackgroundId;
                _isBossBattle = false;
            }
            // The dictionary indexer throws KeyNotFoundException for an id missing from the table,
            // so construction fails instead of falling back to a default.
            _battleSceneSettings = BattleBackgrounds[backgroundId];
        }

        /// <summary>
        /// Takes the id and the boss flag directly; the same table lookup rule applies.
        /// </summary>
        public BattlegroundLoader(string backgroundId, bool isBossBattle)
        {
            _isBossBattle = isBossBattle;
            _battleSceneSettings = BattleBackgrounds[backgroundId];
        }

        public void Abort()
        {
            AbortTask();
        }

        private void AbortTask()
        {
            if (_loadingTask != null)
            {
                _loadingTask.Abort();
                _loadingTask = null;
            }
        }

        public void StartLoading(System.Action<GameObject> onLoaded, System.Action<float> onProgress)
        {
            _onLoaded = onLoaded;

            // Cancel any earlier load and drop its reference before a new task replaces it.
            AbortTask();

            // Example: scene Battle_Background_03 yields
            // assets/battlefields/battle_background_03_<quality>_<platform>.unity3d, with the
            // quality and platform parts taken from DeviceUtils.
            var bundleName = _battleSceneSettings.SceneName.ToLower() + "_" + DeviceUtils.GetGraphicsQualityAsString() + "_" + DeviceUtils.Platform() + ".unity3d";
            var path = "assets/battlefields/" + bundleName;
            _loadingTask = new LoadPrefabWithLightmapTask(path, onProgress, -1);
            _loadingTask.Start(OnTaskFinished, onProgress);
        }

        private void OnTaskFinished()
        {
            var battlefieldObject = _loadingTask.LoadedObject;
            ApplyCustomizedAmbient(battlefieldObject);
            // Negates x and z while keeping y, which mirrors the loaded object's position through
            // the vertical axis.
            battlefieldObject.transform.position =
                new Vector3(-battlefieldObject.transform.position.x, battlefieldObject.transform.position.y,
                    -battlefieldObject.transform.position.z);
            battlefieldObject.name = _battleSceneSettings.SceneName;

            if (_battleSceneSettings.OnLoadedCallback != null)
            {
                _battleSceneSettings.OnLoadedCallback(battlefieldObject);
            }

            // A boss battle plays the boss theme instead of the scene's own track.
            Main.Instance.Audio.PlayMusic(!_isBossBattle
                ? _battleSceneSettings.Music
                : _bossPointAudioTheme);

            // The task reference is cleared before the caller is notified, so a later Abort finds
            // nothing to cancel.
            _loadingTask = null;

            if (_onLoaded != null)
            {
                _onLoaded(battlefieldObject);
            }
        }

        /// <summary>
        /// Only objects that carry a CustomizedAmbient component are changed. An existing
        /// controller is reused, otherwise one is added, and the controller receives the ambient
        /// parameters.
        /// </summary>
        private static void ApplyCustomizedAmbient(GameObject go) {
            var customAmbient = go.GetComponent<Location.CustomizedAmbient>();
            if (customAmbient != null) {
                var ambianceController = go.GetComponent<CustomizedAmbientController>();
                if (ambianceController == null) {
                    ambianceController = go.AddComponent<CustomizedAmbientController>();
                }
                ambianceController.SetAmbientParams(customAmbient);
            }
        }

        private static void OnForestLoaded(GameObject battlefieldObject)
        {
            // A child counts as a variant when its name contains V followed by one or more digits
            // anywhere, for example V1 or TreesV12.
            Regex regex = new Regex("V[0-9]+");
            List<Transform> variants = new List<Transform>();
            foreach (Transform child in battlefieldObject.transform)
            {
                if (regex.IsMatch(child.name))
                {
                    variants.Add(child);
                }
            }

            // Without any variant, the object is left as loaded.
            if (variants.Count == 0)
            {
                return;
            }

            // The int overload excludes the upper bound, so the index ranges from 0 to Count - 1.
            int randomIndex = Random.Range(0, variants.Count);

            for (int i = 0; i < variants.Count; i++)
            {
                // Exactly one variant stays active, and every variant is moved to its parent's
                // origin. With three variants and index 1, only the second is shown.
                variants[i].gameObject.SetActive(i == randomIndex);
                variants[i].localPosition = Vector3.zero;
            }
        }

        private static void OnDungeonLoaded(GameObject battlefieldObject)
        {
            // The prefab is loaded from Resources and parented under the battlefield, so its
            // transform follows the battlefield's.
            Object.Instantiate(UnityEngine.Resources.Load<GameObject>("Prefabs/Battlegrounds/Scrooge"), battlefieldObject.transform);
        }


        /// <summary>
        /// Holds the settings for one background and cannot be changed after construction. The hook
        /// defaults to null, and OnTaskFinished skips a null hook.
        /// </summary>
        private struct BattleSceneSettings
        {
            public readonly string SceneName;
            public readonly string Music;
            public readonly System.Action<GameObject> OnLoadedCallback;

            public BattleSceneSettings(string sceneName, string music,
                System.Action<GameObject> onLoadedCallback = null)
            {
                SceneName = sceneName;
                Music = music;
                OnLoadedCallback = onLoadedCallback;
            }
        }
    }


}
