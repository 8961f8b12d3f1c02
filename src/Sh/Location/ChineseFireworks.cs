/*
 * Castle decoration that spawns a fireworks effect under a given root when selected, with a short
 * cooldown between launches.
 */
using System.Collections;
using Sh.Utils.Log;
using Sh.VisualEffects;
using UnityEngine;

namespace Sh.Location
{
    public class ChineseFireworks : CustomizeCastleInteractiveObject
    {
        private GameObject _prefab;
        private Transform _fireworksRoot;
        private bool _disabledByCooldown;
        
        protected override void Awake()
        {
            base.Awake();
            transform.localRotation = Quaternion.identity;
            transform.localPosition = new Vector3(19, 26, 7);
            
            // The added box collider gives ContainsPoint in the base class bounds to test taps
            // against.
            var boxCollider = gameObject.AddComponent<BoxCollider>();
            boxCollider.size = new Vector3(10, 2, 10);
        }

        public override void Select()
        {
            if (_disabledByCooldown) return;
            
            // The prefab is loaded on the first selection and reused after that.
            if (_prefab == null)
            {
                _prefab = Resources.Load<GameObject>("Prefabs/Customize/Fireworks");
            }

            // Init must have been called first, because each instance is parented under the stored
            // root.
            GameObject go = Instantiate(_prefab, _fireworksRoot.transform);
            SelfDestroyer selfDestroyer = go.AddComponent<SelfDestroyer>();
            selfDestroyer.SetDelay(4.0f);
            
            // Selections within the next 0.7 seconds return at the cooldown check at the top of
            // Select.
            SetCooldown(0.7f);
            Main.Instance.Audio.Play3DSound("UI_Castle_CNYFirework", transform.position, 40f);
        }

        private void SetCooldown(float cooldown)
        {
            _disabledByCooldown = true;
            StartCoroutine(WaitForCooldown(cooldown));
        }
        
        private IEnumerator WaitForCooldown(float cooldown)
        {
            yield return new WaitForSeconds(cooldown);
            _disabledByCooldown = false;
        }

        public void Init(Transform fireworksRoot)
        {
            _fireworksRoot = fireworksRoot;
        }
    }
}
