/*
 * A waypoint that ends a route and carries a list of animations, a facing direction and an
 * optional target name. After the base point fields it reads a one-byte animation count, each
 * animation as a one-byte length plus ASCII text, then a direction byte and a target string with a
 * one-byte length. Living rooms expect exactly three animations, read by index as wait, flirt and
 * kiss.
 */
using System;
using System.IO;
using System.Text;
using Sh.Animations;
using Sh.Utils;
using UnityEngine;
using Log = Sh.Utils.Log;

namespace Sh.Waypoints
{
	public class EndPoint : Point
	{
		private string[] animations;
		private string target;
		private AnimationDirection direction = AnimationDirection.RIGHT;

		public override void Deserialize(BinaryReader sw, byte flags)
		{
			base.Deserialize(sw, flags);
			var numOfAnimations = sw.ReadByte();
			if (numOfAnimations != 0)
			{
				animations = new string[numOfAnimations];
			}
			for (var i = 0; i < numOfAnimations; ++i)
			{
				var currentNameSize = sw.ReadByte();
				animations[i] = Encoding.ASCII.GetString(sw.ReadBytes(currentNameSize));
			}
			// Any nonzero byte means right; zero means left.
			direction = sw.ReadByte() != 0 ? AnimationDirection.RIGHT : AnimationDirection.LEFT;
			var targetLength = sw.ReadByte();
			if (targetLength > 0)
			{
				target = Encoding.ASCII.GetString(sw.ReadBytes(targetLength)); 
			}
			else
			{
				// A zero length gives a null target, not an empty string.
				target = null;
			}
		}

		public override string GetAnimation()
		{
			if (animations == null || animations.Length == 0)
			{
				// With no animation list, the base point's single animation is used.
				return animation;
			}
			var id = UnityEngine.Random.Range(0, animations.Length - 1);
			return animations[id];
		}

		public bool IsCorrectLivingRoomAnimation()
		{
			return animations != null && animations.Length == 3;
		}
		
		public string GetLivingRoomWaitAnimation()
		{
			return GetAnimation(0);
		}

		public string GetLivingRoomFlirtAnimation()
		{
			return GetAnimation(1);
		}

		public string GetLivingRoomKissAnimation()
		{
			return GetAnimation(2);
		}

		private string GetAnimation(int index)
		{
			if (animations != null && index >= 0 && index < animations.Length)
			{
				return animations[index];
			}
			
			// A missing index logs a warning and falls back to the "idle" animation name.
			Log.Logger.WarningFormat("endPoint animation index {0} not exists", index);
			return "idle";
		}
		
		public AnimationDirection GetDirection()
		{
			return direction;
		}

		public string GetTarget()
		{
			return target;
		}
	}
}
