/*
 * Present tabs for resources, real purchase and temporary, numbered 0 to 2.
 */
namespace Sh.UnityUI
{
    public enum PresentsTabType
    {
        Resources,
        RealPurchase,
        Temporary
    }
}
