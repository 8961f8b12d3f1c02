/*
 * Drives a loader implementation for the battlefield background, keeps the loaded object, and
 * notifies the caller. Destroying the component aborts loading.
 */
using System;
using Sh.Battle.LoadingTasks;
using UnityEngine;

namespace Sh {
	public class BattlefieldGraphicLoader : MonoBehaviour {
		GameObject _backgroundObject;
		Action _onGraphicsLoaded;
		IBattlegroundLoaderImpl _loaderImpl;

		public void Init(IBattlegroundLoaderImpl loaderImpl, Action onLoaded, Action<float> onProgress) {
			_onGraphicsLoaded = onLoaded;
			_loaderImpl	= loaderImpl;
			// The callback is stored before loading starts, so a load that completes synchronously
			// still notifies.
			_loaderImpl.StartLoading(OnGraphicsLoaded, onProgress);
		}

		void OnGraphicsLoaded(GameObject backgroundObject) {
			_backgroundObject = backgroundObject;
			if(_onGraphicsLoaded != null) {
				_onGraphicsLoaded();
			}
		}

		protected void OnDestroy() {
			if(_loaderImpl != null) {
				_loaderImpl.Abort();
			}
		}


		public Transform GetBackgroundTransform() {
			// Valid only after the load callback has run; before that _backgroundObject is null.
			return _backgroundObject.transform;
		}

	}
}
