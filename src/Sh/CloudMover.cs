/*
 * Moves a cloud rightward within a box set by Init. Once it passes the box's right edge, it
 * reappears at the left edge with a new height, scale and speed. Init must set the bounds before
 * RandomizePositionAndSpeed or Update runs. Awake caches the transform and the base scale used by
 * every rescale.
 */
using UnityEngine;

namespace Sh
{
	public class CloudMover : MonoBehaviour
	{
		private Vector3 minPosition;
		private Vector3 maxPosition;

		private Transform cachedTransform;

		private float speed;
		private Vector3 startScale;

		private void Awake()
		{
			cachedTransform = transform;
			startScale = cachedTransform.localScale;
		}

		public void Init(Vector3 minPosition, Vector3 maxPosition)
		{
			this.minPosition = minPosition;
			this.maxPosition = maxPosition;
		}

		public void RandomizePositionAndSpeed()
		{
			cachedTransform.position = RandomPosition();
			cachedTransform.localScale = RandomScale();
			speed = RandomSpeed();
		}

		private void Update()
		{
			// Speed is in units per second, between 1 and 2, multiplied by frame time.
			cachedTransform.position += new Vector3(speed * Time.deltaTime, 0);
			if (cachedTransform.position.x <= maxPosition.x)
			{
				return;
			}
			cachedTransform.position = RandomPosition(true);
			cachedTransform.localScale = RandomScale();
			speed = RandomSpeed();
		}

		private static float RandomSpeed()
		{
			return Random.Range(1f, 2f);
		}

		private Vector3 RandomScale()
		{
			// Scale is always relative to the scale captured in Awake, so repeated respawns do not
			// compound.
			return startScale *Random.Range(0.8f, 1.1f);
		}

		private Vector3 RandomPosition(bool atStart = false)
		{
			var position = VectorUtils.RandomRange(minPosition, maxPosition);
			// Taking the lower of two random heights skews clouds toward minPosition.y.
			position.y = Mathf.Min(position.y, Random.Range(minPosition.y, maxPosition.y));
			if (atStart)
			{
				position.x = minPosition.x;
			}
			return position;
		}
	}
}
