using Sh.Settings;
using UnityEngine;

namespace Sh.Location
{
    /// <summary>
    /// The weather over the location: its effect prefab, the fog its CustomizedAmbientOverride
    /// blends into the scenery's ambient, and its sounds.
    /// </summary>
    public class CustomizeWeatherLoader : BaseCustomizePrefabLoader
    {
        private CustomizedAmbientController _ambientController;
        private ICustomizeAudioController _audio;
        private bool _allSounds;

        public static string GetFullBundleName(string prefabName)
        {
            return "assets/customize/weather/" + prefabName;
        }

        protected override CustomizeCastleType Category
        {
            get { return CustomizeCastleType.CUSTOMIZE_WEATHER; }
        }

        /// <summary>
        /// Without allSounds only the main weather sound is set (a battle has no other places
        /// for sounds).
        /// </summary>
        public void Init(CustomizedAmbientController ambientController, ICustomizeAudioController audio, bool allSounds)
        {
            _ambientController = ambientController;
            _audio = audio;
            _allSounds = allSounds;
        }

        protected override string GetBundleName(CustomizeCastleItemInfo item)
        {
            return GetFullBundleName(item.PrefabName.ToLower());
        }

        protected override void OnPrefabApplied(CustomizeCastleItemInfo item)
        {
            _audio.SetupSound(LocationSoundPlacement.WeatherMain, item.MainSound);
            if (_allSounds)
            {
                _audio.SetupSound(LocationSoundPlacement.Sky, item.SkySound);
                _audio.SetupSound(LocationSoundPlacement.Waterfall, item.WaterfallSound);
                _audio.SetupSound(LocationSoundPlacement.Background, item.BackgroundSound);
            }
            UpdateMaterialMask();
        }

        /// <summary>
        /// The weather's fog override, blended by its factor, is given to the scenery's shaders;
        /// called again after the castle is rebuilt.
        /// </summary>
        public void UpdateMaterialMask()
        {
            CustomizedAmbientOverride ambientOverride = Instance != null ? Instance.GetComponentInChildren<CustomizedAmbientOverride>() : null;
            if (ambientOverride == null || _ambientController == null)
            {
                return;
            }
            Shader.SetGlobalVector("_WeatherFogData", ambientOverride.fogData);
            Shader.SetGlobalColor("_WeatherFogColor", ambientOverride.fogColor);
            Shader.SetGlobalFloat("_WeatherFogLerp", ambientOverride.fogLerpFactor);
        }
    }
}
