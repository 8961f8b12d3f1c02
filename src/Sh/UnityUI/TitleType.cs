/*
 * A title shown either as a tape or as plain text.
 */
namespace Sh.UnityUI
{
    public enum TitleType
    {
        Tape,
        Text
    }
}
