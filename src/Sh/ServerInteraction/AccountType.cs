/*
 * Account kinds a player can log in with, numbered from one.
 */
namespace Sh.ServerInteraction
{
    public enum AccountType
    {
        WINDOWS = 1,
        ANDROID = 2,
        GOOGLE_ACCOUNT = 3,
        IOS = 4,
        GAME_CENTER = 5,
        FACEBOOK = 6,
        STEAM = 7,
    }
}
