/*
 * Supplies a composite projectile chain from settings. It reads a destroy time and a list of
 * effect names, then creates the effect for each index through the shared effects factory. It also
 * exposes the names so preloading can load them ahead of time. It can only be read from data;
 * writing it throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sh.Utils.Log;
using Sh.VisualEffects.Factory;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.VisualEffects
{
	public class CompositeProjectile : AbstractCompositeProjectile
	{
        private string[] subProjectiles;

		public override void Deserialize(BinaryReader reader)
		{
			_timeBeforeDestroy = (float)reader.ReadDouble();
			var projectilesCount = reader.ReadInt32();
			subProjectiles = new string[projectilesCount];
			for (int index = 0; index < projectilesCount; index++)
			{
				subProjectiles[index] = reader.ReadString();
			}
		}

        public override void Serialize(BinaryWriter writer)
        {
            throw new Exception("should not serialize game CompositeProjectile");
        }

        protected override IVisualEffect CreateProjectile(int index)
        {
            // An out-of-range index logs an error and returns null, which the base class treats as
            // an instant landing.
            if (index < 0 || index >= subProjectiles.Length)
            {
                Logger.Error("CompositeProjectile.CreateProjectile wrong index");
                return null;
            }
            // Parts come from the shared factory, so they are pooled like any other effect.
            return EffectsFactory.Instance.Create(subProjectiles[index]);
        }

        protected override bool HasProjectileAtIndex(int index)
        {
            return (index < subProjectiles.Length);
        }

        public IEnumerable<string> GetSubProjectilesNames()
        {
            return subProjectiles.AsEnumerable();
        }
    }
}
