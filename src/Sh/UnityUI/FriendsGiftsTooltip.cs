/*
 * Adds nothing of its own; all its behaviour comes from BaseTooltip.
 */
namespace Sh.UnityUI
{
    public class FriendsGiftsTooltip : BaseTooltip { }
}
