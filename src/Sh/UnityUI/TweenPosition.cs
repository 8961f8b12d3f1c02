namespace Sh.UnityUI
{
	using UnityEngine;

	/// <summary>
	/// Moves a transform's local position from where it is to a target (UI tweens; the camera's
	/// own movement is Sh.Tweens.TweenPosition).
	/// </summary>
	public class TweenPosition : UITweener
	{
		private Vector3 _from;
		private Vector3 _to;

		public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
		{
			TweenPosition tween = go.GetComponent<TweenPosition>();
			if (tween == null)
			{
				tween = go.AddComponent<TweenPosition>();
			}
			tween._from = go.transform.localPosition;
			tween._to = pos;
			tween.duration = duration;
			tween.method = Method.Linear;
			tween.onFinished = new System.Collections.Generic.List<EventDelegate>();
			tween.ResetToBeginning();
			return tween;
		}

		protected override void OnUpdate(float factor)
		{
			transform.localPosition = Vector3.Lerp(_from, _to, factor);
		}
	}
}
