/*
 * How a ban reason is expressed: as text, as a LID, or unknown.
 */
namespace Sh.ServerInteraction
{
    public enum BanReasonType
    {
        TEXT = 1,
        LID = 2,
        UNKNOWN = 3
    }
}
