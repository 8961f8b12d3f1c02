/*
 * Loads the bridge prefab through the base prefab loader and, once it is applied, tells the
 * controller the item id; Init must supply the controller before a load completes.
 */
using Sh.Settings;

namespace Sh.Location
{
    /// <summary>
    /// The bridge in front of the castle: a prefab put under the castle.
    /// </summary>
    public class CustomizeBridgeLoader : BaseCustomizePrefabLoader
    {
        private ICustomizeViewController _controller;

        public static string GetFullBundleName(string prefabName)
        {
            return "assets/customize/bridges/" + prefabName;
        }

        protected override CustomizeCastleType Category
        {
            get { return CustomizeCastleType.CUSTOMIZE_BRIDGE; }
        }

        public void Init(ICustomizeViewController controller)
        {
            _controller = controller;
        }

        protected override string GetBundleName(CustomizeCastleItemInfo item)
        {
            // Lowercased like the other prefab bundle names; the asset itself is found ignoring
            // case.
            return GetFullBundleName(item.PrefabName.ToLower());
        }

        protected override void OnPrefabApplied(CustomizeCastleItemInfo item)
        {
            _controller.DispatchBridgeLoaded(item.Id);
        }
    }
}
