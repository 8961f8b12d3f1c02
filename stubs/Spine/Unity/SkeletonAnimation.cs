// Stand-in for the Spine runtime's Unity part (not the real product): the component that runs an
// AnimationState on its skeleton each frame.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : SkeletonRenderer
	{
		[System.NonSerialized] public AnimationState state;
		public bool loop;
		[SerializeField] private string _animationName;
		private float? _customFrameRate;
		private float _pendingTime;

		public AnimationState AnimationState
		{
			get { return state; }
		}

		/// <summary>Set once an Update has moved a valid state on.</summary>
		public bool UpdateCalled { get; private set; }

		/// <summary>Whether the state moves on while unseen (held only: nothing is drawn, so all counts as seen).</summary>
		public bool UpdateInvisible { get; set; }

		/// <summary>The animation on track 0; setting a name starts it, setting null or "" clears the track.</summary>
		public string AnimationName
		{
			get
			{
				if (!valid) return null;
				var entry = state.GetCurrent(0);
				return entry == null ? null : entry.animation.name;
			}
			set
			{
				if (_animationName == value) return;
				_animationName = value;
				if (!valid) return;
				if (string.IsNullOrEmpty(value))
				{
					state.ClearTrack(0);
				}
				else
				{
					state.SetAnimation(0, value, loop);
				}
			}
		}

		/// <summary>Rebuilds the skeleton and gives it a new animation state.</summary>
		public override void Initialize(bool overwrite)
		{
			if (valid && !overwrite) return;
			base.Initialize(overwrite);
			state = null;
			if (!valid) return;
			state = new AnimationState(skeleton.data);
			if (!string.IsNullOrEmpty(_animationName))
			{
				state.SetAnimation(0, _animationName, loop);
				Advance(0);
			}
		}

		/// <summary>
		/// With a custom frame rate the state moves on only once a frame's time at that rate has
		/// gathered; null moves it every frame.
		/// </summary>
		public void SetCustomFrameRate(float? frameRate)
		{
			_customFrameRate = frameRate;
			_pendingTime = 0;
		}

		public void Update()
		{
			if (!valid) return;
			float delta = Time.deltaTime;
			if (_customFrameRate.HasValue && _customFrameRate.Value > 0)
			{
				_pendingTime += delta;
				if (_pendingTime < 1f / _customFrameRate.Value) return;
				delta = _pendingTime;
			}
			_pendingTime = 0;
			Advance(delta);
			UpdateCalled = true;
		}

		/// <summary>Poses the skeleton now with the state as it is.</summary>
		public void ForcedUpdate()
		{
			if (!valid) return;
			Advance(0);
		}

		private void Advance(float delta)
		{
			state.Update(delta);
			state.Apply(skeleton);
		}
	}
}
