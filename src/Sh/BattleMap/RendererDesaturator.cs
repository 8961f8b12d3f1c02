/*
 * Swaps each listed renderer's materials for desaturated counterparts found by name, instantiating
 * a fresh copy of each match so the replacement assets themselves are not modified.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sh.BattleMap {
    /// <summary>
    /// Change renderer material to desaturated (black & white) version while location is locked
    /// </summary>
    public class RendererDesaturator: MonoBehaviour {
        [SerializeField] private Material[] _desaturateMaterials = null;
        [SerializeField] private Renderer[] _renderers;

        public bool Desaturated { get; private set; }

        public void Desaturate() {
            // Maps material name to replacement; if two replacements share a name, the later one
            // wins.
            Dictionary<string, Material> materialsMap = new Dictionary<string, Material>();
            foreach (var material in _desaturateMaterials) {
                materialsMap[material.name] = material;
            }
            foreach (var render in _renderers) {
                var materials = new Material[render.materials.Length];
                for (int i = 0; i < render.materials.Length; i++) {
                    // Renderer material instances carry the suffix " (Instance)", so "Rock
                    // (Instance)" becomes "Rock_dst", the name looked up in the map.
                    var originalMaterialName = render.materials[i].name.Replace(" (Instance)", "_dst");
                    if (!materialsMap.ContainsKey(originalMaterialName)) {
                        materials[i] = render.materials[i];
                        Debug.LogWarning("RendererDesaturator: No material with name " + originalMaterialName);
                    } else {
                        materials[i] = Object.Instantiate(materialsMap[originalMaterialName]);
                    }
                }
                // The whole array must be assigned back, because editing elements of the returned
                // materials copy would not change the renderer.
                render.materials = materials;
            }

            Desaturated = true;
        }

    }
}
