namespace Sh
{
    /// <summary>
    /// Plays the sounds of the castle's look (the weather's) at their places on the location or
    /// in battle.
    /// </summary>
    public interface ICustomizeAudioController
    {
        void SetupSound(LocationSoundPlacement placement, string sound);
    }
}
