/*
 * Loads the scenery prefab behind the castle. Init must run before any load completes, since
 * OnPrefabApplied uses the view and controller it stores; it also takes the back wall's local
 * position from the castle settings, which places each new prefab copy. After placing, the
 * CustomizedAmbient found in the prefab's children, if any, goes to the castle's ambient
 * controller, and the controller is told the item id.
 */
using Sh.Settings;
using UnityEngine;

namespace Sh.Location
{
    /// <summary>
    /// The scenery behind the castle: a prefab set behind the castle's back wall, with the fog and
    /// overlay colours its CustomizedAmbient carries.
    /// </summary>
    public class CustomizeBackgroundLoader : BaseCustomizePrefabLoader
    {
        private LocationView _castleView;
        private ICustomizeViewController _controller;
        private Vector3 _backWallPosition;

        public static string GetFullBundleName(string prefabName)
        {
            return "assets/customize/backgrounds/" + prefabName;
        }

        protected override CustomizeCastleType Category
        {
            get { return CustomizeCastleType.CUSTOMIZE_BACKGROUND; }
        }

        public void Init(LocationView castleView, ICustomizeViewController controller)
        {
            _castleView = castleView;
            _controller = controller;
            _backWallPosition = castleView.GetSettings()._backWall.transform.localPosition;
        }

        protected override string GetBundleName(CustomizeCastleItemInfo item)
        {
            // Lowercased for the bundle name; FindAsset matches the prefab name ignoring case.
            return GetFullBundleName(item.PrefabName.ToLower());
        }

        protected override void OnPrefabApplied(CustomizeCastleItemInfo item)
        {
            UpdateBackgroundPostition(_backWallPosition);
            CustomizedAmbient ambient = Instance != null ? Instance.GetComponentInChildren<CustomizedAmbient>() : null;
            if (ambient != null)
            {
                _castleView.GetAmbientController().SetAmbientParams(ambient);
            }
            _controller.DispatchBackgroundLoaded(item.Id);
        }

        /// <summary>
        /// The scenery follows the back wall as the castle grows.
        /// </summary>
        public void UpdateBackgroundPostition(Vector3 backWallPosition)
        {
            // Kept even with no copy yet, so a prefab loaded later still lands at the latest
            // back-wall position.
            _backWallPosition = backWallPosition;
            if (Instance != null)
            {
                Instance.transform.localPosition = backWallPosition;
            }
        }
    }
}
