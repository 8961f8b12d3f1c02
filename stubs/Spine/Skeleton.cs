// Stand-in for the Spine runtime (not the real product): a skeleton instance - its bones' current
// values and world transforms, its slots with their attachments, its skin and colour.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class Skeleton
	{
		public SkeletonData data;
		internal readonly List<Bone> bones = new List<Bone>();
		internal readonly List<Slot> slots = new List<Slot>();
		internal Skin skin;
		internal float r = 1, g = 1, b = 1, a = 1;
		internal float skinR = 1, skinG = 1, skinB = 1, skinA = 1;

		public Skeleton(SkeletonData data)
		{
			if (data == null) throw new ArgumentNullException("data");
			this.data = data;
			foreach (var boneData in data.bones)
			{
				var parent = boneData.parent == null ? null : bones[data.bones.IndexOf(boneData.parent)];
				bones.Add(new Bone(boneData, parent));
			}
			foreach (var slotData in data.slots)
			{
				slots.Add(new Slot(slotData, bones[data.bones.IndexOf(slotData.boneData)]));
			}
			SetToSetupPose();
		}

		public SkeletonData Data
		{
			get { return data; }
		}

		public List<Slot> Slots
		{
			get { return slots; }
		}

		public Bone FindBone(string boneName)
		{
			// A null name matches a bone whose name is null, or gives null, in this stub, whereas
			// the Spine runtime throws ArgumentNullException for a null name.
			return bones.Find(bone => bone.data.name == boneName);
		}

		/// <summary>
		/// With a skin already set, only the slots showing the old skin's attachments change;
		/// otherwise each slot takes the new skin's attachment of its setup name.
		/// </summary>
		public void SetSkin(Skin newSkin)
		{
			if (newSkin != null)
			{
				if (skin != null)
				{
					newSkin.AttachAll(this, skin);
				}
				else
				{
					for (int i = 0; i < slots.Count; i++)
					{
						var name = slots[i].data.attachmentName;
						if (name == null) continue;
						var attachment = newSkin.GetAttachment(i, name);
						if (attachment != null) slots[i].Attachment = attachment;
					}
				}
			}
			skin = newSkin;
		}

		public void SetToSetupPose()
		{
			foreach (var bone in bones)
			{
				bone.SetToSetupPose();
			}
			for (int i = 0; i < slots.Count; i++)
			{
				var name = slots[i].data.attachmentName;
				slots[i].Attachment = name == null ? null : GetAttachment(i, name);
			}
			// The Spine runtime's SetToSetupPose leaves world transforms for a later
			// UpdateWorldTransform call; this stub updates them here.
			UpdateWorldTransform();
		}

		internal Attachment GetAttachment(int slotIndex, string attachmentName)
		{
			var attachment = skin == null ? null : skin.GetAttachment(slotIndex, attachmentName);
			if (attachment == null && data.defaultSkin != null)
			{
				attachment = data.defaultSkin.GetAttachment(slotIndex, attachmentName);
			}
			return attachment;
		}

		internal void UpdateWorldTransform()
		{
			// Parents come before their children in the bone list.
			foreach (var bone in bones)
			{
				bone.UpdateWorldTransform();
			}
		}
	}

	public class Bone
	{
		internal readonly BoneData data;
		internal readonly Bone parent;
		internal float x, y, rotation, scaleX, scaleY;
		internal float a, b, c, d, worldX, worldY;

		internal Bone(BoneData data, Bone parent)
		{
			this.data = data;
			this.parent = parent;
			SetToSetupPose();
		}

		public BoneData Data
		{
			get { return data; }
		}

		public float WorldX
		{
			get { return worldX; }
		}

		public float WorldY
		{
			get { return worldY; }
		}

		internal void SetToSetupPose()
		{
			x = data.x;
			y = data.y;
			rotation = data.rotation;
			scaleX = data.scaleX;
			scaleY = data.scaleY;
		}

		internal void UpdateWorldTransform()
		{
			double radians = rotation * Math.PI / 180;
			float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
			float la = cos * scaleX, lb = -sin * scaleY, lc = sin * scaleX, ld = cos * scaleY;
			if (parent == null)
			{
				a = la; b = lb; c = lc; d = ld;
				// The root's world position is just its own x and y here, whereas the Spine
				// runtime also adds the skeleton's own position.
				worldX = x;
				worldY = y;
				return;
			}
			float pa = parent.a, pb = parent.b, pc = parent.c, pd = parent.d;
			worldX = pa * x + pb * y + parent.worldX;
			worldY = pc * x + pd * y + parent.worldY;
			a = pa * la + pb * lc;
			b = pa * lb + pb * ld;
			c = pc * la + pd * lc;
			d = pc * lb + pd * ld;
		}
	}

	public class Slot
	{
		internal readonly SlotData data;
		internal readonly Bone bone;

		internal Slot(SlotData data, Bone bone)
		{
			this.data = data;
			this.bone = bone;
		}

		public SlotData Data
		{
			get { return data; }
		}

		public Bone Bone
		{
			get { return bone; }
		}

		public Attachment Attachment { get; set; }
	}

	/// <summary>An event key that an animation passed.</summary>
	public class Event
	{
		private readonly EventData _data;

		internal Event(EventData data)
		{
			_data = data;
		}

		public EventData Data
		{
			get { return _data; }
		}
	}
}
