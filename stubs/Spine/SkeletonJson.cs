// Stand-in for the Spine runtime (not the real product): reads a skeleton exported as Spine JSON -
// bones, slots, skins of region attachments, events, and animations of bone rotate/translate/scale
// keys (linear) and event keys.
using System.Text.Json;

namespace Spine
{
	internal static class SkeletonJson
	{
		internal static SkeletonData ReadSkeletonData(string json, float scale)
		{
			var skeletonData = new SkeletonData();
			using (var document = JsonDocument.Parse(json))
			{
				var root = document.RootElement;
				JsonElement list;
				if (root.TryGetProperty("bones", out list))
				{
					foreach (var boneMap in list.EnumerateArray())
					{
						string parentName = GetString(boneMap, "parent", null);
						// An unknown parent name indexes -1 and throws ArgumentOutOfRangeException
						// here, whereas the Spine reader throws an error naming the bone.
						var parent = parentName == null ? null : skeletonData.bones[skeletonData.FindBoneIndex(parentName)];
						var boneData = new BoneData(GetString(boneMap, "name", null), parent)
						{
							length = GetFloat(boneMap, "length", 0) * scale,
							x = GetFloat(boneMap, "x", 0) * scale,
							y = GetFloat(boneMap, "y", 0) * scale,
							rotation = GetFloat(boneMap, "rotation", 0),
							scaleX = GetFloat(boneMap, "scaleX", 1),
							scaleY = GetFloat(boneMap, "scaleY", 1)
						};
						skeletonData.bones.Add(boneData);
					}
				}
				if (root.TryGetProperty("slots", out list))
				{
					foreach (var slotMap in list.EnumerateArray())
					{
						var boneData = skeletonData.bones[skeletonData.FindBoneIndex(GetString(slotMap, "bone", null))];
						skeletonData.slots.Add(new SlotData(GetString(slotMap, "name", null), boneData)
						{
							attachmentName = GetString(slotMap, "attachment", null)
						});
					}
				}
				if (root.TryGetProperty("skins", out list))
				{
					foreach (var skinMap in list.EnumerateObject())
					{
						var skin = new Skin(skinMap.Name);
						foreach (var slotEntry in skinMap.Value.EnumerateObject())
						{
							int slotIndex = skeletonData.FindSlotIndex(slotEntry.Name);
							foreach (var attachmentEntry in slotEntry.Value.EnumerateObject())
							{
								var map = attachmentEntry.Value;
								// Attachments of any other type, such as meshes, are skipped here,
								// whereas the Spine reader builds them too.
								if (GetString(map, "type", "region") != "region") continue;
								var region = new RegionAttachment(attachmentEntry.Name)
								{
									x = GetFloat(map, "x", 0) * scale,
									y = GetFloat(map, "y", 0) * scale,
									rotation = GetFloat(map, "rotation", 0),
									scaleX = GetFloat(map, "scaleX", 1),
									scaleY = GetFloat(map, "scaleY", 1),
									width = GetFloat(map, "width", 32) * scale,
									height = GetFloat(map, "height", 32) * scale
								};
								region.UpdateOffset();
								skin.AddAttachment(slotIndex, attachmentEntry.Name, region);
							}
						}
						skeletonData.skins.Add(skin);
						if (skin.name == "default") skeletonData.defaultSkin = skin;
					}
				}
				if (root.TryGetProperty("events", out list))
				{
					foreach (var eventEntry in list.EnumerateObject())
					{
						skeletonData.events.Add(new EventData(eventEntry.Name));
					}
				}
				if (root.TryGetProperty("animations", out list))
				{
					foreach (var animationEntry in list.EnumerateObject())
					{
						skeletonData.animations.Add(ReadAnimation(animationEntry.Name, animationEntry.Value, skeletonData, scale));
					}
				}
			}
			return skeletonData;
		}

		private static Animation ReadAnimation(string name, JsonElement map, SkeletonData skeletonData, float scale)
		{
			var animation = new Animation(name, 0);
			JsonElement section;
			if (map.TryGetProperty("bones", out section))
			{
				foreach (var boneEntry in section.EnumerateObject())
				{
					int boneIndex = skeletonData.FindBoneIndex(boneEntry.Name);
					foreach (var timelineEntry in boneEntry.Value.EnumerateObject())
					{
						BoneTimeline timeline;
						switch (timelineEntry.Name)
						{
							case "rotate":
								timeline = new BoneTimeline(BoneTimeline.Kind.Rotate, boneIndex);
								foreach (var key in timelineEntry.Value.EnumerateArray())
									timeline.AddKey(GetFloat(key, "time", 0), GetFloat(key, "angle", 0), 0);
								break;
							case "translate":
								timeline = new BoneTimeline(BoneTimeline.Kind.Translate, boneIndex);
								foreach (var key in timelineEntry.Value.EnumerateArray())
									timeline.AddKey(GetFloat(key, "time", 0), GetFloat(key, "x", 0) * scale, GetFloat(key, "y", 0) * scale);
								break;
							case "scale":
								timeline = new BoneTimeline(BoneTimeline.Kind.Scale, boneIndex);
								foreach (var key in timelineEntry.Value.EnumerateArray())
									timeline.AddKey(GetFloat(key, "time", 0), GetFloat(key, "x", 1), GetFloat(key, "y", 1));
								break;
							// Shear keys and any other names are dropped here, whereas the Spine
							// reader builds a shear timeline and throws on an unknown name.
							default:
								continue;
						}
						Add(animation, timeline);
					}
				}
			}
			if (map.TryGetProperty("events", out section))
			{
				var timeline = new EventTimeline();
				foreach (var key in section.EnumerateArray())
				{
					var eventName = GetString(key, "name", null);
					// An unknown event name stores a null EventData here, whereas the Spine reader
					// throws on it and also reads the key's int, float and string values.
					timeline.AddKey(GetFloat(key, "time", 0), skeletonData.events.Find(e => e.name == eventName));
				}
				Add(animation, timeline);
			}
			return animation;
		}

		private static void Add(Animation animation, Timeline timeline)
		{
			animation.timelines.Add(timeline);
			if (timeline.LastTime > animation.duration) animation.duration = timeline.LastTime;
		}

		private static string GetString(JsonElement map, string name, string defaultValue)
		{
			JsonElement value;
			return map.TryGetProperty(name, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : defaultValue;
		}

		private static float GetFloat(JsonElement map, string name, float defaultValue)
		{
			JsonElement value;
			return map.TryGetProperty(name, out value) && value.ValueKind == JsonValueKind.Number ? value.GetSingle() : defaultValue;
		}
	}
}
