/*
 * Page groups numbered 1 to 3; the default value 0 is Invalid.
 */
namespace Sh.UnityUI
{
    public enum SlidingDialogPageGroup
    {
        Invalid = 0,
        Shop = 1,
        Leaders = 2,
        Default = 3
    }
}
