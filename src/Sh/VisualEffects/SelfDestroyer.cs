/*
 * Destroys its object after a delay set before Start runs, and at once if it is disabled first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Sh.VisualEffects
{
	public class SelfDestroyer : MonoBehaviour 
	{
	    private float _delay;

	    public void SetDelay(float delay)
	    {
	        _delay = delay;
	    }

		void Start ()
		{
			// SetDelay has to be called before Start; otherwise the delay is 0.
			StartCoroutine(DestroyAfter(_delay));
		}

		void OnDisable()
		{
			Destroy(gameObject);
		}

		private IEnumerator DestroyAfter(float delay)
		{
			yield return new WaitForSeconds(delay);
			Destroy(gameObject);
		}
	}
}
