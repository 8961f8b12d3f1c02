/*
 * Holds one callback and runs it each time OnEventCallback is invoked; SetEndCallback replaces it,
 * and null turns calls into no-ops.
 */
using System;
using UnityEngine;

namespace Sh.ClientCore.Scripts.UnityUI.Screens.Components
{

	public class AnimatorWrapper : MonoBehaviour
	{
		private Action _onEventCallback;

		public void SetEndCallback(Action onEventCallback)
		{
			_onEventCallback = onEventCallback;
		}

		public void OnEventCallback()
		{
			if (_onEventCallback != null)
				_onEventCallback();
		}
	}

}
