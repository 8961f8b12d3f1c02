/*
 * Holds one global ICustomizeViewController; Set replaces it, and CustomizeCastleManager.Init
 * registers itself through Set.
 */
namespace Sh.Location
{
    public static class CustomizeViewController
    {
        private static ICustomizeViewController _instance;
        
        public static ICustomizeViewController Instance => _instance;

        public static void Set(ICustomizeViewController instance)
        {
            _instance = instance;
        }
    }
}
