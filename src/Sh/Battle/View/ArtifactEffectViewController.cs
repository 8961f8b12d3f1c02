/*
 * Shows an artifact effect. On Init only the particle group matching the artifact's rarity stays
 * active, and the artifact's icon is drawn on the child "ArtefactParticle" renderer. Awake must
 * run before Init, since it builds the rarity map and finds that renderer.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.VisualEffects.Factory;
using UnityEngine;

namespace Sh.Battle.View {
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ArtifactEffectViewController : MonoBehaviour {

        private Dictionary<Rarity, Transform> _rarityEffects;
        private Renderer _iconRenderer;

        private void Awake() {
            _rarityEffects = new Dictionary<Rarity, Transform> {
                { Rarity.COMMON, transform.Find("GreyParticles") },
                { Rarity.UNCOMMON, transform.Find("GreenParticles") },
                { Rarity.RARE, transform.Find("BlueParticles") },
                { Rarity.EPIC, transform.Find("VoiletParticles") },
                { Rarity.LEGENDARY, transform.Find("OrangeParticles") },
                { Rarity.ANCIENT, transform.Find("RedParticles") },
            };

            _iconRenderer = transform.Find("ArtefactParticle").GetComponent<Renderer>();
        }

        public void Init(string iconId, Rarity rarity) {
            foreach (var rarityEffect in _rarityEffects) {
                // A rarity whose child object is missing maps to null and is skipped.
                if (rarityEffect.Value != null) {
                    rarityEffect.Value.gameObject.SetActive(rarityEffect.Key == rarity);
                }
            }

            {
                Sprite icon = Main.Instance.ResourcesManager.Icons.Get(iconId);

                // Scale and offset crop the atlas texture to the sprite's rectangle: a 64x64
                // sprite at (128, 0) in a 256x256 texture gives scale (0.25, 0.25) and offset
                // (0.5, 0).
                _iconRenderer.material.mainTexture = icon.texture;
                _iconRenderer.material.SetTextureScale("_MainTex",
                    new Vector2(icon.textureRect.width / icon.texture.width, icon.textureRect.height / icon.texture.height));
                _iconRenderer.material.SetTextureOffset("_MainTex",
                    new Vector2(icon.textureRect.xMin / icon.texture.width, icon.textureRect.yMin / icon.texture.height));
            }
        }

    }
}
