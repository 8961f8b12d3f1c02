// Stand-in for the Spine runtime (not the real product): a skeleton's setup data - bones, slots,
// skins with their attachments, events and animations.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class SkeletonData
	{
		internal readonly List<BoneData> bones = new List<BoneData>();
		internal readonly List<SlotData> slots = new List<SlotData>();
		public readonly List<Skin> skins = new List<Skin>();
		internal readonly List<EventData> events = new List<EventData>();
		public readonly List<Animation> animations = new List<Animation>();
		internal Skin defaultSkin;

		public Skin FindSkin(string skinName)
		{
			// A null name gives null here, since no skin can have a null name, whereas the Spine
			// runtime throws ArgumentNullException.
			return skins.Find(skin => skin.name == skinName);
		}

		public Animation FindAnimation(string animationName)
		{
			// A null name gives null, or an animation whose name is null, in this stub, whereas
			// the Spine runtime throws ArgumentNullException.
			return animations.Find(animation => animation.name == animationName);
		}

		internal int FindBoneIndex(string boneName)
		{
			return bones.FindIndex(bone => bone.name == boneName);
		}

		internal int FindSlotIndex(string slotName)
		{
			return slots.FindIndex(slot => slot.name == slotName);
		}
	}

	public class BoneData
	{
		internal readonly string name;
		internal readonly BoneData parent;
		internal float length, x, y, rotation, scaleX = 1, scaleY = 1;

		internal BoneData(string name, BoneData parent)
		{
			this.name = name;
			this.parent = parent;
		}

		public float Length
		{
			get { return length; }
		}
	}

	public class SlotData
	{
		internal readonly string name;
		internal readonly BoneData boneData;
		internal string attachmentName;

		internal SlotData(string name, BoneData boneData)
		{
			this.name = name;
			this.boneData = boneData;
		}

		public string Name
		{
			get { return name; }
		}
	}

	public class EventData
	{
		internal readonly string name;

		internal EventData(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}
	}

	/// <summary>Attachments by slot index and attachment name.</summary>
	public class Skin
	{
		public readonly string name;
		private readonly Dictionary<KeyValuePair<int, string>, Attachment> _attachments =
			new Dictionary<KeyValuePair<int, string>, Attachment>();

		public Skin(string name)
		{
			if (name == null) throw new ArgumentNullException("name");
			this.name = name;
		}

		internal void AddAttachment(int slotIndex, string attachmentName, Attachment attachment)
		{
			_attachments[new KeyValuePair<int, string>(slotIndex, attachmentName)] = attachment;
		}

		internal Attachment GetAttachment(int slotIndex, string attachmentName)
		{
			Attachment attachment;
			_attachments.TryGetValue(new KeyValuePair<int, string>(slotIndex, attachmentName), out attachment);
			return attachment;
		}

		/// <summary>Adds all of the other skin's attachments to this skin (a missing skin adds none).</summary>
		public void CopyAttachmentsFrom(Skin skin, Skeleton skeleton)
		{
			if (skin == null) return;
			foreach (var pair in skin._attachments)
			{
				_attachments[pair.Key] = pair.Value;
			}
		}

		/// <summary>Attaches this skin's attachments where the old skin's were attached.</summary>
		internal void AttachAll(Skeleton skeleton, Skin oldSkin)
		{
			foreach (var pair in oldSkin._attachments)
			{
				var slot = skeleton.slots[pair.Key.Key];
				if (slot.Attachment == pair.Value)
				{
					var attachment = GetAttachment(pair.Key.Key, pair.Key.Value);
					if (attachment != null) slot.Attachment = attachment;
				}
			}
		}
	}

	public abstract class Attachment
	{
		internal readonly string name;

		protected Attachment(string name)
		{
			this.name = name;
		}
	}

	/// <summary>A textured quad placed relative to its bone.</summary>
	public class RegionAttachment : Attachment
	{
		internal float x, y, rotation, scaleX = 1, scaleY = 1, width, height;
		private readonly float[] _offset = new float[8];

		internal RegionAttachment(string name) : base(name)
		{
		}

		internal void UpdateOffset()
		{
			// The quad is sized from width and height alone here, whereas the Spine runtime also
			// scales and shifts it for an atlas region whose blank edges were trimmed.
			float localX = -width / 2 * scaleX, localY = -height / 2 * scaleY;
			float localX2 = width / 2 * scaleX, localY2 = height / 2 * scaleY;
			double radians = rotation * Math.PI / 180;
			float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
			float localXCos = localX * cos + x, localXSin = localX * sin;
			float localYCos = localY * cos + y, localYSin = localY * sin;
			float localX2Cos = localX2 * cos + x, localX2Sin = localX2 * sin;
			float localY2Cos = localY2 * cos + y, localY2Sin = localY2 * sin;
			_offset[0] = localXCos - localYSin;
			_offset[1] = localYCos + localXSin;
			_offset[2] = localXCos - localY2Sin;
			_offset[3] = localY2Cos + localXSin;
			_offset[4] = localX2Cos - localY2Sin;
			_offset[5] = localY2Cos + localX2Sin;
			_offset[6] = localX2Cos - localYSin;
			_offset[7] = localYCos + localX2Sin;
		}

		/// <summary>Writes the four corners (x, y pairs) in the skeleton's space.</summary>
		public void ComputeWorldVertices(Bone bone, float[] worldVertices)
		{
			for (int i = 0; i < 8; i += 2)
			{
				worldVertices[i] = _offset[i] * bone.a + _offset[i + 1] * bone.b + bone.worldX;
				worldVertices[i + 1] = _offset[i] * bone.c + _offset[i + 1] * bone.d + bone.worldY;
			}
		}
	}

	/// <summary>Timelines of bone values and events; the duration is the time of the last key.</summary>
	public class Animation
	{
		public readonly string name;
		public float duration;
		internal readonly List<Timeline> timelines = new List<Timeline>();

		internal Animation(string name, float duration)
		{
			this.name = name;
			this.duration = duration;
		}

		public float Duration
		{
			get { return duration; }
		}

		internal void Apply(Skeleton skeleton, float lastTime, float time, bool loop, List<Event> events)
		{
			if (loop && duration != 0)
			{
				time %= duration;
				if (lastTime > 0) lastTime %= duration;
			}
			foreach (var timeline in timelines)
			{
				timeline.Apply(skeleton, lastTime, time, events);
			}
		}
	}

	internal abstract class Timeline
	{
		protected readonly List<float> times = new List<float>();

		internal float LastTime
		{
			get { return times.Count == 0 ? 0 : times[times.Count - 1]; }
		}

		internal abstract void Apply(Skeleton skeleton, float lastTime, float time, List<Event> events);

		/// <summary>The key at or before time and the share of the way to the next key.</summary>
		protected bool Find(float time, out int frame, out float percent)
		{
			frame = 0;
			percent = 0;
			if (times.Count == 0 || time < times[0]) return false;
			frame = times.FindLastIndex(t => t <= time);
			if (frame < times.Count - 1)
			{
				percent = (time - times[frame]) / (times[frame + 1] - times[frame]);
			}
			return true;
		}
	}

	/// <summary>A bone's rotation, translation or scale keys, interpolated linearly.</summary>
	internal class BoneTimeline : Timeline
	{
		internal enum Kind { Rotate, Translate, Scale }

		private readonly Kind _kind;
		private readonly int _boneIndex;
		private readonly List<float> _xs = new List<float>();
		private readonly List<float> _ys = new List<float>();

		internal BoneTimeline(Kind kind, int boneIndex)
		{
			_kind = kind;
			_boneIndex = boneIndex;
		}

		internal void AddKey(float time, float x, float y)
		{
			times.Add(time);
			_xs.Add(x);
			_ys.Add(y);
		}

		internal override void Apply(Skeleton skeleton, float lastTime, float time, List<Event> events)
		{
			int frame;
			float percent;
			if (!Find(time, out frame, out percent)) return;
			int next = Math.Min(frame + 1, times.Count - 1);
			float x = _xs[frame], y = _ys[frame];
			float dx = _xs[next] - x;
			if (_kind == Kind.Rotate)
			{
				while (dx > 180) dx -= 360;
				while (dx < -180) dx += 360;
			}
			// Only linear blending between keys here, whereas the Spine runtime also applies each
			// key's stepped or Bezier curve.
			x += dx * percent;
			y += (_ys[next] - y) * percent;
			var bone = skeleton.bones[_boneIndex];
			switch (_kind)
			{
				case Kind.Rotate:
					bone.rotation = bone.data.rotation + x;
					break;
				case Kind.Translate:
					bone.x = bone.data.x + x;
					bone.y = bone.data.y + y;
					break;
				default:
					bone.scaleX = bone.data.scaleX * x;
					bone.scaleY = bone.data.scaleY * y;
					break;
			}
		}
	}

	/// <summary>Fires the events whose time lies after lastTime and up to time.</summary>
	internal class EventTimeline : Timeline
	{
		private readonly List<EventData> _events = new List<EventData>();

		internal void AddKey(float time, EventData eventData)
		{
			times.Add(time);
			_events.Add(eventData);
		}

		internal override void Apply(Skeleton skeleton, float lastTime, float time, List<Event> events)
		{
			if (events == null) return;
			if (lastTime > time)
			{
				// Looped: the rest of the last pass first, then this pass from its start.
				Apply(skeleton, lastTime, float.MaxValue, events);
				lastTime = -1f;
			}
			for (int i = 0; i < times.Count; i++)
			{
				if (times[i] > lastTime && times[i] <= time)
				{
					// The Spine runtime's Event also holds the key's time and its int, float and
					// string values; this stub's keeps only the EventData.
					events.Add(new Event(_events[i]));
				}
			}
		}
	}
}
