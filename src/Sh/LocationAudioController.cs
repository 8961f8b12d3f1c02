/*
 * Routes sound setup and muffling to 2D positioned audio sources that are assigned per placement
 * in the Unity inspector. The placement lookup scans the array and takes the first matching entry.
 */
using Sh.Audio;
using Sh.Location;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh
{
	public class LocationAudioController : MonoBehaviour, ICustomizeAudioController
	{
		[System.Serializable]
		public struct SoundPlacementLocation
		{
			public LocationSoundPlacement placement;

			public AudioSource2DPositioned source;
		}

		[SerializeField] private SoundPlacementLocation[] _locations;

		#region Constructors

		public LocationAudioController()
		{
		}

		#endregion

		public void SetupSound(LocationSoundPlacement placement, string sound)
		{
			AudioSource2DPositioned result;
			// An unknown placement only logs a warning inside the lookup, so the sound is skipped
			// without any error.
			if (TryGetSource(placement, out result))
			{
				result.SetupSound(sound);
			}
		}

		private bool TryGetSource(LocationSoundPlacement placement, out AudioSource2DPositioned source)
		{
			foreach (var s in _locations)
			{
				if (s.placement != placement)
				{
					continue;
				}

				source = s.source;

				return true;
			}

			Sh.Utils.Log.Logger.Warning(string.Format("Placement for {0} on object {1} not found", placement, gameObject.name));
			source = null;
			return false;
		}

		public void SetMuffled(bool value)
		{
			// Muffling applies to every configured source, whatever its placement.
			foreach (var s in _locations)
			{
                s.source.SetMuffled(value);
            }
        }
    }
}
