/*
 * Parameterless, void-returning delegate used as the event type for defence unlock and upgrade
 * events.
 */
namespace Sh.Defence
{
    public delegate void VoidDelegate();
}
