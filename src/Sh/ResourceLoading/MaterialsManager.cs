/*
 * Caches materials per combination of material name, shader name and shader hash, and fills each
 * material's main texture. The "default-particle" material uses a built-in texture from Resources.
 * Every other material uses a texture loaded from an asset bundle by a
 * MaterialsManagerTextureLoader. Loaders are keyed by material name only, so materials that differ
 * only in shader share one download. Each finished download raises MaterialInitialized.
 * StopAllLoadings cancels downloads that are in flight but keeps the caches. DisposeAll destroys
 * the materials and drops both caches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Sh.Utils.Log;

namespace Sh.ResourceLoading
{
    public class MaterialsManager
    {
        public event Action MaterialInitialized;

        private readonly Dictionary<string, MaterialsManagerTextureLoader> _textureNameToLoader =
            new Dictionary<string, MaterialsManagerTextureLoader>();

        private readonly Dictionary<string, Material> _materials = new Dictionary<string, Material>();

        /// <summary>
        /// Maps the graphics quality string to the texture size part of a bundle name. Any quality
        /// string not listed here makes GetBundleName throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, string> _qualityToResolution =
            new Dictionary<string, string>()
            {
                {"high", "1024"},
                {"mid", "512"},
                {"low", "256"}
            }; 

        public void DisposeAll()
        {
            foreach (var pair in _materials)
            {
                if (pair.Value != null)
                    UnityEngine.Object.Destroy(pair.Value);
            }
            _materials.Clear();

            foreach (var pair in _textureNameToLoader)
            {
                pair.Value.Dispose();
            }
            _textureNameToLoader.Clear();
            
        }

        public void StopAllLoadings()
        {
            foreach (var pair in _textureNameToLoader)
            {
                pair.Value.StopLoading();
            }
        }

        public Material Get(string materialName, string shaderName, uint shaderHash = 0)
        {
            // The key is plain concatenation. Material "wall", shader "Std" and hash 0 give
            // "wallStd0".
            string compozedName = materialName + shaderName + shaderHash;
            // The Unity null check also catches a material that was destroyed elsewhere, so a
            // fresh one is created in its place.
            if (!_materials.ContainsKey(compozedName) || _materials[compozedName] == null)
            {
                var shader = Shader.Find(shaderName);
                if (shader == null)
                {
                    Logger.ErrorFormat("Can't find shader '{0}'", shaderName);
                }

                _materials[compozedName] = new Material(shader);
            }

            Material material = _materials[compozedName];
            // Checked on every call. A material still waiting for its texture is handed to ApplyTo
            // again, and ApplyTo ignores materials it already queued.
            if (material.mainTexture == null)
            {
                if (materialName == "default-particle")
                {
                    material.mainTexture = Resources.Load<Texture2D>("Prefabs/Effects/particle");
                    if (material.mainTexture == null)
                    {
                        Logger.Error("Can't load 'Prefabs/Effects/particle'");
                    }
                }
               	else
                {
                    // One loader per material name, created on first use and reused by every
                    // shader variant of that material.
                    if (!_textureNameToLoader.ContainsKey(materialName))
                    {
                        _textureNameToLoader[materialName] = new MaterialsManagerTextureLoader(GetBundleName(materialName),
                            materialName, OnTextureLoaded);
                    }

                    _textureNameToLoader[materialName].ApplyTo(material);
                }
            }
            return material;
        }

        public static string GetBundleName(string assetName)
        {
            var quality = DeviceUtils.GetGraphicsQualityAsString();
            string resolution = _qualityToResolution[quality];
            string platform = DeviceUtils.Platform();
            // Lowercases the asset name. For "Wall" at "mid" quality the result is "wall_512_"
            // plus the platform string plus ".unity3d".
            return assetName.ToLower() + "_" + resolution + "_" + platform + ".unity3d";
        }

        private void OnTextureLoaded()
        {
            // Raised once per completed download and carries no arguments, so listeners cannot
            // tell which texture arrived.
            MaterialInitialized?.Invoke();
        }        
    }
}
