/*
 * Turns the custom components on an effect root object into bytes and adds them back to another
 * object from those bytes. Each serialized component is written as its registered name followed by
 * its own data. Reading repeats name, then data, until the stream ends, adding a component of the
 * mapped type for each name. Allowed built-in Unity and Spine components are skipped when writing,
 * and they are the only components permitted on child objects. Serializing also checks that the
 * hierarchy has at most one IProjectile, and test-reads the result into a temporary object before
 * returning it.
 */
using UnityEngine;
using Sh.Utils.Log;
using System;
using System.IO;
using System.Collections.Generic;
using Sh.VisualEffects;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.VisualEffects
{
	public static class ComponentsSerializer 
	{
		/// <summary>
		/// Components of exactly these types stay on the prefab and are never written. GetType is
		/// compared exactly, so subclasses do not match.
		/// </summary>
		private static readonly List<Type> AllowedDefaultComponents = new List<Type>
		{
			typeof(Transform),
			typeof(ParticleSystemRenderer),
			typeof(ParticleSystem),
			typeof(MeshFilter),
			typeof(MeshRenderer),
			typeof(Spine.Unity.SkeletonAnimation),
			typeof(Animator),
            typeof(SpriteRenderer)
		};

		/// <summary>
		/// These are the names written to the stream. Two names map to SimpleEffect, so data under
		/// either name reads back as SimpleEffect.
		/// </summary>
		private static readonly Dictionary<string, Type> ComponentNameToType = new Dictionary<string, Type>
		{
            { "EffectBase", typeof(SimpleEffect) }, // alias
          	{ "SimpleEffect", typeof(SimpleEffect) },
	        { "RemoveByTime", typeof(RemoveByTime) },
			{ "BulletProjectile", typeof(BulletProjectile) },
			{ "LandEffectProjectile", typeof(LandEffectProjectile) },
			{ "OutgoingProjectile", typeof(OutgoingProjectile) },
			{ "RotateComponent", typeof(RotateComponent) },
			{ "StretchableProjectile", typeof(StretchableProjectile) },
			{ "FlippableEffect", typeof(FlippableEffect) },
			{ "CompositeProjectile", typeof(CompositeProjectile) }
		};

	    public static byte[] Serialize(GameObject target)
	    {
	        ValidateOnlyOneProjectile(target);
	        ValidateChildrenComponents(target);

	        MemoryStream stream = new MemoryStream();
	        BinaryWriter writer = new BinaryWriter(stream);
	        Serialize(target, writer);

	        // Round-trip check: if the bytes cannot be read back, this throws and names the
	        // object.
	        TestSerialization(stream.ToArray(), target.name);

	        return stream.ToArray();
	    }

	    private static void ValidateOnlyOneProjectile(GameObject target)
	    {
	        var projectiles = target.GetComponentsInChildren<IProjectile>();
	        if (projectiles.Length > 1)
	        {
	            throw new Exception("'" + target.name + "' has more than one IProjectile");
	        }
	    }

	    private static void ValidateChildrenComponents(GameObject target)
	    {
	        int numChilds = target.transform.childCount;
	        for (int childInd = 0; childInd < numChilds; ++childInd)
	        {
	            // GetComponentsInChildren includes the child itself, so every object below the
	            // root is checked, but the root's own components are not.
	            var comps = target.transform.GetChild(childInd).GetComponentsInChildren<Component>();
	            foreach (var c in comps)
	            {
	                if (!AllowedDefaultComponents.Contains(c.GetType()))
	                {
	                    throw new Exception("Some child  of '" + target.name + "' has unsupported component '" + c.GetType().Name + "'");
	                }
	            }
	        }
	    }

	    private static void TestSerialization(byte[] bytes, string objectName)
	    {
	        GameObject emptyTestObject = new GameObject();
	        try
	        {
	            if (!Deserialize(emptyTestObject, bytes))
	            {
	                throw new Exception("deserialization failed");
	            }
	        }
	        catch (Exception e)
	        {
	            throw new Exception("Object '" + objectName + "' is not serialized properly: " + e);
	        }
	        finally
	        {
	            // Runs on both success and failure, so the temporary test object never stays in
	            // the scene.
	            UnityEngine.Object.DestroyImmediate(emptyTestObject);
	        }
	    }
		
		public static void Serialize(GameObject target, BinaryWriter writer)
		{
			var components = target.GetComponents<Component>();
			foreach (var c in components)
			{
				if (AllowedDefaultComponents.Contains(c.GetType()))
				{
					continue;
				}

				// Any non-default component on the root must be readable and writable, or
				// serialization stops here.
				var castedToSerializableComponent = c as ISerializableVisualComponent;
				if (castedToSerializableComponent == null)
				{
                    throw new Exception("component '" + c.GetType().Name + "' is not serializable. object '" + target.name + "'");
				}

				string key = null;

				// This is a reverse lookup by type; the first matching pair found while
				// enumerating supplies the key.
				foreach (var pair in ComponentNameToType)
				{
                    if (pair.Value == c.GetType())
					{
						key = pair.Key;
						break;
					}
				}

				if (key == null)
				{
					throw new Exception("Unregistred component: '" + c.GetType().Name + "' in object '" + target.name + "'");
				}

				// BinaryWriter writes the string with a length prefix, which ReadString in
				// Deserialize expects.
				writer.Write(key);
				castedToSerializableComponent.Serialize(writer);
			}
		}

		public static void RemoveSerializableComponents(GameObject effect)
		{
			var components = effect.GetComponents<Component>();
			foreach (var c in components)
			{
				if (AllowedDefaultComponents.Contains(c.GetType()))
				{
					continue;
				}

				// allowDestroyingAssets is true, so this also removes components from prefab
				// assets.
				UnityEngine.Object.DestroyImmediate(c, true);
			}
		}

		public static bool Deserialize(GameObject target, byte[] data)
		{
			try 
			{
				using (MemoryStream stream = new MemoryStream(data))
				{
					var reader = new BinaryReader(stream);

					// Reads name-and-data pairs until the end, so empty data adds nothing and
					// returns true.
					while (reader.BaseStream.Position < reader.BaseStream.Length)
					{
						var key = reader.ReadString();
						if (!ComponentNameToType.ContainsKey(key))
						{
                            Logger.Error("no registred component with name '" + key + "'");
                            return false;
						}

						var addedComponent = target.AddComponent(ComponentNameToType[key]);

						var castedToSerializableComponent = addedComponent as ISerializableVisualComponent;
						if (castedToSerializableComponent == null)
						{
                            Logger.Error("component with name '" + key + "' is not serializable");
							return false;
						}

						castedToSerializableComponent.Deserialize(reader);
					}
				}
			}
			catch (Exception e)
			{
                Logger.Error("ComponentsSerializer.Deserialize exception: (object " + target.name + ") '" + e + "'");
				return false;
			}
			return true;
		}
	}
}
