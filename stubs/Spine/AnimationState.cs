// Stand-in for the Spine runtime (not the real product): an animation state - tracks that play
// animations as time passes, pose the skeleton and raise Start, End, Complete and Event.
using System.Collections.Generic;

namespace Spine
{
	public class AnimationState
	{
		public delegate void StartEndDelegate(AnimationState state, int trackIndex);

		public delegate void EventDelegate(AnimationState state, int trackIndex, Spine.Event e);

		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		public event StartEndDelegate Start;
		public event StartEndDelegate End;
		public event EventDelegate Event;
		public event CompleteDelegate Complete;

		private readonly SkeletonData _data;
		private readonly List<TrackEntry> _tracks = new List<TrackEntry>();
		private readonly List<Spine.Event> _events = new List<Spine.Event>();

		internal AnimationState(SkeletonData data)
		{
			_data = data;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < _tracks.Count ? _tracks[trackIndex] : null;
		}

		/// <summary>
		/// A name that the skeleton's data lacks plays as an empty animation: no skeleton files
		/// ship here, so its Start, Complete and End still follow.
		/// </summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			var animation = _data.FindAnimation(animationName) ?? new Animation(animationName, 0);
			var entry = new TrackEntry(animation, loop);
			SetCurrent(trackIndex, entry);
			return entry;
		}

		public void ClearTrack(int trackIndex)
		{
			if (GetCurrent(trackIndex) == null) return;
			_tracks[trackIndex] = null;
			if (End != null) End(this, trackIndex);
		}

		private void SetCurrent(int trackIndex, TrackEntry entry)
		{
			while (_tracks.Count <= trackIndex)
			{
				_tracks.Add(null);
			}
			var current = _tracks[trackIndex];
			_tracks[trackIndex] = entry;
			if (current != null && End != null) End(this, trackIndex);
			if (Start != null) Start(this, trackIndex);
		}

		/// <summary>Moves every track on; a non-looping animation leaves its track once it has ended.</summary>
		internal void Update(float delta)
		{
			for (int i = 0; i < _tracks.Count; i++)
			{
				var current = _tracks[i];
				if (current == null) continue;
				current.time += delta;
				if (!current.loop && current.lastTime >= current.animation.duration)
				{
					ClearTrack(i);
				}
			}
		}

		/// <summary>Poses the skeleton, then raises the events passed and Complete at each end of the animation.</summary>
		internal void Apply(Skeleton skeleton)
		{
			for (int i = 0; i < _tracks.Count; i++)
			{
				var current = _tracks[i];
				if (current == null) continue;
				_events.Clear();
				float time = current.time, lastTime = current.lastTime, endTime = current.animation.duration;
				bool loop = current.loop;
				if (!loop && time > endTime) time = endTime;
				current.animation.Apply(skeleton, lastTime, time, loop, _events);
				foreach (var e in _events.ToArray())
				{
					if (Event != null) Event(this, i, e);
				}
				bool completed = loop
					? endTime > 0 && lastTime % endTime > time % endTime
					: lastTime < endTime && time >= endTime;
				current.lastTime = current.time;
				if (completed && Complete != null)
				{
					Complete(this, i, endTime > 0 ? (int)(time / endTime) : 1);
				}
			}
			skeleton.UpdateWorldTransform();
		}
	}

	public class TrackEntry
	{
		internal readonly Animation animation;
		internal readonly bool loop;
		internal float time, lastTime = -1;

		internal TrackEntry(Animation animation, bool loop)
		{
			this.animation = animation;
			this.loop = loop;
		}

		/// <summary>Seconds since the animation started on its track.</summary>
		public float Time
		{
			get { return time; }
			set { time = value; }
		}
	}
}
