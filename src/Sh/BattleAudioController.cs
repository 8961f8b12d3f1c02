/*
 * Plays a battle sound on the assigned AudioSource, but only for WeatherMain placement; other
 * placements log a warning, and nothing plays when sounds are disabled.
 */
using UnityEngine;
using Sh.Utils.Log;

namespace Sh {
	
	/// <summary>
	/// Контроллер аудио для боя 
	/// </summary>
	public class BattleAudioController : MonoBehaviour, ICustomizeAudioController {

		[SerializeField] private AudioSource _audioSource;

		public void SetupSound(LocationSoundPlacement placement, string sound) {
			if (placement != LocationSoundPlacement.WeatherMain) {
				Utils.Log.Logger.Warning("Only WeatherMain sounds can be played in battle");
				return;
			}
			
			if (!Main.Instance.Audio.SoundsEnabled) {
				return;
			}
	
			// The clip is loaded by name from the Sounds folder under Resources, and the source is
			// enabled before Play so that a disabled source still starts.
			_audioSource.clip = Resources.Load<AudioClip>("Sounds/"+sound);
			_audioSource.enabled = true;
			_audioSource.Play();
		}

	}
}
