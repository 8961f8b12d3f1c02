/*
 * Animates resource icons flying along curves toward an end point or a target object, using a
 * fixed set of child curve parts. The SetPoints methods give the first count parts a sprite, a
 * drifting start point and a staggered delay, and remove the rest. Each part is then activated and
 * started by its own coroutine. OnHitOrDestroyed fires once, either when the first started part
 * finishes its move or when this object is destroyed. The object destroys itself when it has no
 * children left.
 */
using System;
using System.Collections;
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Logger = Sh.Utils.Log.Logger;


namespace Sh.VisualEffects
{
    public class ResourceCollectEffect : MonoBehaviour
    {
        [SerializeField] private CurveMove[] curveParts;
        [SerializeField] private Material coloredMaterial;
        /// <summary>
        /// Invoked at most once, since both the hit handler and OnDestroy set it to null after
        /// calling it.
        /// </summary>
        public event Action OnHitOrDestroyed;

        private bool _hitInitialized = false;

        public void SetPointsWithCustomSprite(Sprite sprite, Color spriteColor, Vector2 startPoint, Vector2 endPoint)
        {
            var imagePartOne = curveParts[0].GetComponent<Image>();
            imagePartOne.sprite = sprite;
            // Only a non-white color switches the image to the colored material; white keeps the
            // current material.
            if (spriteColor != Color.white)
            {
                imagePartOne.material = coloredMaterial;
                imagePartOne.color = spriteColor;
            }
            curveParts[0].GetComponent<Image>().SetNativeSize();
            StartCoroutine(WaitForSpawn(curveParts[0], 0, startPoint, endPoint));
            // Only the first part is used here, and all the others are removed.
            foreach (CurveMove curve in curveParts.Skip(1))
            {
                curve.Remove();
            }
        }

        public void SetPoints(int count, ResourceType? resourceType, Vector2 startPoint, Vector2 endPoint)
        {
            // Asking for more parts than exist only logs a warning; the loop then shows every
            // part.
            if (count > curveParts.Length)
            {
                Logger.Warning("Try to show to many parts! Available just " + curveParts.Length);
            }

            var index = 0;
            float startTimer = 0;
            foreach (CurveMove curve in curveParts)
            {
                var activate = index < count;
                if (!activate)
                {
                    curve.Remove();
                    continue;
                }

                curve.GetComponent<Image>().sprite = GetSprite(resourceType);

                // The offset adds up, so each part starts near the previous one. The integer
                // Random.Range gives -5 to 4 on each axis.
                startPoint += new Vector2(Random.Range(-5, 5), Random.Range(-5, 5));
                StartCoroutine(WaitForSpawn(curve, startTimer, startPoint, endPoint));
                // Delays grow by up to 0.1 s per part, so the parts set off one after another.
                startTimer += Random.Range(0f, 0.1f);

                ++index;
            }
        }

        /// <summary>
        /// Works like the overload above, but each part flies toward a GameObject instead of a
        /// fixed point.
        /// </summary>
        public void SetPoints(int count, ResourceType? resourceType, Vector2 startPoint, GameObject endTarget)
        {
            if (count > curveParts.Length)
            {
                Logger.Warning("Try to show to many parts! Available just " + curveParts.Length);
            }

            var index = 0;
            float startTimer = 0;
            foreach (CurveMove curve in curveParts)
            {
                var activate = index < count;
                if (!activate)
                {
                    curve.Remove();
                    continue;
                }

                curve.GetComponent<Image>().sprite = GetSprite(resourceType);

                startPoint += new Vector2(Random.Range(-5, 5), Random.Range(-5, 5));
                StartCoroutine(WaitForSpawn(curve, startTimer, startPoint, endTarget));
                startTimer += Random.Range(0f, 0.1f);

                ++index;
            }
        }

        void Update()
        {
            // Once every child is gone the effect destroys itself, which also raises
            // OnHitOrDestroyed if it has not fired yet.
            if (transform.childCount == 0)
            {
                Destroy(gameObject);
            }
        }

        private void OnDestroy()
        {
            if (OnHitOrDestroyed != null)
            {
                OnHitOrDestroyed();
                OnHitOrDestroyed = null;
            }
        }

        IEnumerator WaitForSpawn(CurveMove part, float timer, Vector2 startPoint, Vector2 endPoint)
        {
            yield return new WaitForSeconds(timer);
            part.transform.position = startPoint;
            part.gameObject.SetActive(true);
            // The third argument is random between 0.8 and 1.2 for each part.
            part.Init(startPoint, endPoint, Random.Range(0.8f, 1.2f));

            TryInitHitCallback(part);
        }

        IEnumerator WaitForSpawn(CurveMove part, float timer, Vector2 startPoint, GameObject endTarget)
        {
            yield return new WaitForSeconds(timer);
            part.transform.position = startPoint;
            part.gameObject.SetActive(true);
            part.Init(startPoint, endTarget, Random.Range(0.8f, 1.2f));

            TryInitHitCallback(part);
        }

        private void TryInitHitCallback(CurveMove part)
        {
            // Only the first part to spawn gets the handler, so the event fires when that part
            // arrives.
            if (_hitInitialized) return;
            
            part.OnMoveComplete += (CurveMove obj) =>
            {
                if (OnHitOrDestroyed != null)
                {
                    OnHitOrDestroyed();
                    OnHitOrDestroyed = null;
                }
            };

            _hitInitialized = true;
        }

        private Sprite GetSprite(ResourceType? resourceType)
        {
            // With no resource type, the happiness icon is shown.
            if (!resourceType.HasValue)
            {
                return Main.Instance.SpriteStorages.ResourceIcons.GetHappinessIcon();
            }
            return Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(resourceType.Value);
        }
    }
}
