namespace Sh.UnityUI
{
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Base of the UI tweens: advances from 0 to 1 over <see cref="duration"/> seconds, shaped by
	/// <see cref="method"/>, then disables itself and runs <see cref="onFinished"/>.
	/// </summary>
	public abstract class UITweener : MonoBehaviour
	{
		public enum Method
		{
			Linear,
			EaseOut,
		}

		public Method method = Method.Linear;
		public float duration = 1f;
		public List<EventDelegate> onFinished = new List<EventDelegate>();

		private float _time;

		protected void ResetToBeginning()
		{
			_time = 0f;
			enabled = true;
			Sample(0f);
		}

		void Update()
		{
			_time += Time.deltaTime;
			float factor = duration > 0f ? Mathf.Clamp01(_time / duration) : 1f;
			Sample(factor);
			if (factor >= 1f)
			{
				enabled = false;
				if (onFinished != null)
				{
					foreach (EventDelegate callback in new List<EventDelegate>(onFinished))
					{
						callback.Execute();
					}
				}
			}
		}

		private void Sample(float factor)
		{
			if (method == Method.EaseOut)
			{
				factor = 1f - (1f - factor) * (1f - factor);
			}
			OnUpdate(factor);
		}

		protected abstract void OnUpdate(float factor);
	}
}
