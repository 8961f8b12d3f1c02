/*
 * Builds the platform-specific asset bundle path for the merchant dialog animation and starts
 * loading it asynchronously. DefaultPrefab is used when the settings are null or name no prefab.
 */
using Sh.ResourceLoading.AssetBundles;
using Sh.Settings;

namespace Sh.UnityUI
{
    public static class MerchantPurchaseDialogPrefabHelper
    {
        public const string DefaultPrefab = "donkey_cny";
        private static string GetCustomPrefabPath(FestivalShopVisualMerchant merchantSettings)
        {
            var platform = DeviceUtils.Platform();
            // Example with platform P and default settings:
            // "assets/donkeys/P/donkey_cny_P.unity3d".
            return "assets/donkeys/" + platform + "/" + GetAssetName(merchantSettings) + "_" + platform + ".unity3d";
        }

        public static string GetAssetName(FestivalShopVisualMerchant merchantSettings)
        {
            var assetName = merchantSettings != null && !string.IsNullOrEmpty(merchantSettings.DialogAnimationPrefab) ? merchantSettings.DialogAnimationPrefab : DefaultPrefab;
            // The name is lowercased, so bundle paths are always lowercase whatever casing the
            // settings use.
            return assetName.ToLower();
        }

        public static IAssetBundleWrapper GetPrefabPath(FestivalShopVisualMerchant merchantSettings)
        {
            var path = GetCustomPrefabPath(merchantSettings);
            return Main.Instance.ResourcesManager.AssetBundles.GetAssetBundleAsync(path, true);
        }
    }
}
