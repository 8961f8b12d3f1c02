/*
 * Static helpers that show text, artifact effects, visual effects and projectiles on battle units
 * and targets; every effect is created through EffectsFactory.
 */
using Sh.Battle.Visualizers;
using Sh.Utils.Log;
using Sh.VisualEffects;
using Sh.VisualEffects.Factory;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Battle.View {
    public static class BattleFxHelper {

        private static GameObject _effectHolder;

        private static GameObject EffectHolder {
            get {
                // Unity's null check is also true for a destroyed object, so the holder is looked
                // up again if the cached one was destroyed.
                if (_effectHolder == null) {
                    _effectHolder = GameObject.Find("effects");
                }

                return _effectHolder;
            }
        }

        public static void ShowTextOnUnit(BattleUnit unit, string text, string themeId) {
            unit.ShowText(text, themeId);
        }

        public static void ShowArtifactEffect(BattleUnit unit, string icon, Settings.Rarity rarity) {
            unit.ShowArtifactEffect(icon, rarity);
        }

        public static IVisualEffect ShowEffectOnTarget(IVisualizerTarget target, string effectName, bool attach, bool flipped = false) {
            var effect = EffectsFactory.Instance.Create(effectName);

            // Unattached effects go under the "effects" holder; the target still receives them
            // together with the attach flag.
            if (!attach) {
                effect.SetParent(EffectHolder.transform);
            }

            if (target != null) {
                target.AddEffect(effect, attach);
            }
            effect.Flip(flipped);

            return effect;
        }

        public static void CreateProjectile(string projectileName, ProjectileEmitter source, IProjectileTarget target, float speed, System.Action landDelegate) {
            var projectileEffect = EffectsFactory.Instance.Create(projectileName);
            var projectile = projectileEffect.AsProjectile();
            if (projectile == null) {
                Logger.Error("Try to create projectile without IProjectile component on GameObject");
                // The land callback still runs, so a caller waiting for the hit is not left
                // waiting.
                landDelegate?.Invoke();
                return;
            }

            projectile.SetSpeed(speed);
            projectile.Init(source, target, landDelegate);
        }
    }
}
