using System.Collections.Generic;
using Sh.Settings;
using UnityEngine;

namespace Sh
{
    public enum UnitSoundType
    {
        AssignToWork,
        ClickWishes,
    }

    /// <summary>
    /// The voices of the location's units: a random sound of the list, in the unit's sex's voice
    /// ("..._male" / "..._female" ids, as the units' death sounds). A kind of sound does not
    /// start again while the last one of that kind may still be playing.
    /// </summary>
    public class UnitsSoundsManager
    {
        private const float MinIntervalSeconds = 1f;

        private readonly Dictionary<UnitSoundType, float> _lastPlayTimes = new Dictionary<UnitSoundType, float>();

        public void TryPlaySound(UnitSoundType type, IList<string> sounds, Sex sex)
        {
            float lastPlayTime;
            if (sounds == null || sounds.Count == 0
                || (_lastPlayTimes.TryGetValue(type, out lastPlayTime) && Time.time - lastPlayTime < MinIntervalSeconds))
            {
                return;
            }
            _lastPlayTimes[type] = Time.time;
            string sound = sounds[Random.Range(0, sounds.Count)];
            Main.Instance.Audio.PlaySound(sound + "_" + (sex == Sex.MALE ? "male" : "female"));
        }

        public void Destroy()
        {
            _lastPlayTimes.Clear();
        }
    }
}
