/*
 * Destroys its own game object once the target passed to Init is destroyed or missing.
 */
using UnityEngine;

namespace Sh.Lottery
{
	public class DestroyOnTargetDestroyed : MonoBehaviour
	{

		GameObject _target;

		public void Init(GameObject target)
		{
			_target = target;
		}

		public void Update()
		{
			if (_target == null)
			{
				Destroy(gameObject);
			}
		}
	}
}
