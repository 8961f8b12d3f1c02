/*
 * Stops a looped sound from PlaySoundLooped by clearing Loop, then stopping it; a null target does
 * nothing.
 */
namespace Sh.Audio
{
  public class AudioSystemSoundLoopStopper
  {
    private AudioSourceWrapper _target;

    public AudioSystemSoundLoopStopper(AudioSourceWrapper target)
    {
      _target = target;
    }

    public void Stop()
    {
      if (_target == null)
      {
        return;
      }
      _target.Loop = false;
      _target.Stop();
    }
  }
}
