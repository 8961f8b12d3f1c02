/*
 * Invasion stages: started, failed or completed.
 */
namespace Sh.Settings
{
    public enum InvasionEventType
    {
        INVASION_STARTED = 1,
        INVASION_FAIL = 2,
        INVASION_COMPLETED = 3,
    }
}
