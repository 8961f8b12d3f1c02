/*
 * Takes a one-off snapshot of the scene, optionally with the main UI canvas drawn over it, from a
 * temporary camera into a half-size RenderTexture, blurs it and shows it on a RawImage that fades
 * in. Hiding fades the image out, deactivates it and destroys its texture. The Show overloads pick
 * a source camera and a position, then ShowBlur builds the texture and starts either the fade or
 * an instant show. Every helper acts on _target, which is the image last passed to Show or Hide,
 * and each image keeps its own texture in _textures. Once the image is fully opaque, a camera hide
 * request is taken from CameraNavigator and held until the next Hide or the next show. Init must
 * be called before any Show, because _textures is created there.
 */
namespace Sh.UnityUI
{
    using System.Collections;
    using System.Collections.Generic;
    using Sh.UI;
    using Sh.UnityUI.Screens;
    using Sh.Utils;
    using UnityStandardAssets.ImageEffects;
    using UnityEngine;
    using UnityEngine.UI;
    using Logger = Sh.Utils.Log.Logger;

    public class BlurredBackgroundDisplay : MonoBehaviour, IBlurredBackgroundDisplay
    {
        /// <summary>
        /// The snapshot is half the screen size plus safe-area margins: a 1920-pixel width with no
        /// horizontal margin gives a 960-pixel texture.
        /// </summary>
        private const float TextureSizeCoefficient = 0.5f;
        /// <summary>
        /// Alpha change per second in both directions, so a full fade between 0 and 1 takes about 1
        /// / 3.3 ≈ 0.3 s.
        /// </summary>
        private const float AppearSpeed = 3.3f;

        [SerializeField] private Shader _blurShader;
        [SerializeField] private int _blurIterations = 5;
        [SerializeField] private float _blurSpread;

        private RawImage _target;
        private Dictionary<RawImage, RenderTexture> _textures;
        private Coroutine _currentCoroutine;
        /// <summary>
        /// At most one request is held at a time: it is released through
        /// LockRequest.UnlockReference before a new one is stored, and again on every Hide.
        /// </summary>
        private LockRequest _cameraHideRequest;
        /// <summary>
        /// Captured on each show and restored by ClearTexture, which undoes any reordering done by
        /// SetAsFirstSibling.
        /// </summary>
        private int _originalSiblingIndex;
        private RawImage _defaultImage;

        /// <summary>
        /// Releases the current target's texture first, then destroys whatever textures remain in
        /// the map; entries already cleared hold null and are skipped.
        /// </summary>
        protected void OnDestroy()
        {
            ClearTexture();

            if (_textures != null)
            {
                foreach (var texture in _textures.Values)
                {
                    if (texture != null)
                    {
                        Destroy(texture);
                    }
                }
            }
        }

        /// <summary>
        /// The image becomes the target for the overloads that take no image. The map is created
        /// here, so ShowBlur fails if Init has not run.
        /// </summary>
        public void Init(ref RawImage image)
        {
            _defaultImage = image;
            _textures = new Dictionary<RawImage, RenderTexture>();
        }

        public void Show(Vector3 cameraPosition, BlurSettings settings = BlurSettings.NoCanvas)
        {
            Show(ref _defaultImage, cameraPosition, settings);
        }

        public void Show(BlurSettings settings)
        {
            Show(ref _defaultImage, settings);
        }

        /// <summary>
        /// The requested position is first mapped through CameraNavigator.GetCameraPosition and
        /// then pushed along z before the snapshot is taken.
        /// </summary>
        public void Show(ref RawImage image, Vector3 cameraPosition, BlurSettings settings = BlurSettings.NoCanvas)
        {
            var pos = Game.Instance.CameraNavigator.GetCameraPosition(cameraPosition, 1f);
            pos.z += 0.25f; // smooth transition prevention appearance of notDefax -1f camera z position
            
            GetCameraAndShow(ref image, pos, settings);
        }

        public void Show(ref RawImage image, BlurSettings settings)
        {
            GetCameraAndShow(ref image, null, settings);
        }
        
        /// <summary>
        /// Settings are decoded into two flags: Forced and ForcedNoCanvas skip the fade, and
        /// NoCanvas and ForcedNoCanvas leave the UI out. For example, ForcedNoCanvas gives forced =
        /// true and canvas = false. The sibling index is recorded before anything can reorder the
        /// image.
        /// </summary>
        private void GetCameraAndShow(ref RawImage image, Vector3? cameraPosition, BlurSettings settings)
        {
            _target = image;
            _originalSiblingIndex = _target.transform.GetSiblingIndex();

            bool forced = settings == BlurSettings.Forced || settings == BlurSettings.ForcedNoCanvas;
            bool canvas = settings != BlurSettings.NoCanvas && settings != BlurSettings.ForcedNoCanvas;
            
            Camera sourceCamera;
            
            // A BaseScreen that supplies its own blur camera takes priority. With no explicit
            // position, that camera's own position is used without the z shift.
            if (Main.Instance.ScreenManager.HasScreen<BaseScreen>())
            {
                var screen = Main.Instance.ScreenManager.GetScreen<BaseScreen>();

                if (screen != null && screen.GetCameraForBlurredBackground() != null)
                {
                    sourceCamera = screen.GetCameraForBlurredBackground();
                    ShowBlur(sourceCamera, cameraPosition ?? sourceCamera.transform.position, forced, canvas);
                    return;
                }
            }

            // Fallback to the main camera; if there is none, nothing is shown.
            sourceCamera = Camera.main;

            if (sourceCamera != null)
            {
                var pos = sourceCamera.transform.position;
                pos.z += 0.25f; // smooth transition prevention appearance of notDefax -1f camera z position
                
                ShowBlur(sourceCamera, cameraPosition ?? pos, forced, canvas);
            }
        }

        private void ShowBlur(Camera sourceCamera, Vector3 cameraPosition, bool forced, bool canvas)
        {
            // A target that already has a texture while no fade is running counts as already shown
            // and is left as it is. A fade still in progress, in either direction, lets a fresh
            // snapshot replace the current one.
            if (_target.texture != null && _currentCoroutine == null)
            {
                return;
            }

            ClearTexture();
            EnableGameObjectIfNecessary();
            _textures[_target] = CreateTexture(sourceCamera, cameraPosition, _blurShader, _blurIterations, _blurSpread, canvas);
            _target.texture = _textures[_target];

            // Any running fade is stopped so that only one coroutine at a time changes the alpha.
            StopCoroutines();

            if (forced)
            {
                ForcedShow();
            }
            else
            {
                _currentCoroutine = StartCoroutine(AppearCoroutine());
            }
        }

        /// <summary>
        /// A hidden image has its alpha set to zero before it is activated, so the fade starts from
        /// transparent. An image that is already visible keeps its current alpha, so the fade
        /// continues from there.
        /// </summary>
        private void EnableGameObjectIfNecessary()
        {
            if (!_target.gameObject.activeSelf)
            {
                var color = _target.color;
                color = new Color(color.r, color.g, color.b, 0f);
                _target.color = color;
                _target.gameObject.SetActive(true);
            }
        }

        private void StopCoroutines()
        {
            if (_currentCoroutine != null)
            {
                StopCoroutine(_currentCoroutine);
                _currentCoroutine = null;
            }
        }

        public void Hide(ref RawImage image)
        {
            Hide(ref image, true);
        }
        
        public void Hide(bool forced = false)
        {
            Hide(ref _defaultImage, forced);
        }
        
        /// <summary>
        /// The camera hide request is released even when the image is already inactive. Only an
        /// active image is then faded out or hidden at once.
        /// </summary>
        private void Hide(ref RawImage image, bool forced = false)
        {
            _target = image;

            LockRequest.UnlockReference(ref _cameraHideRequest);

            if (!_target.gameObject.activeInHierarchy)
            {
                return;
            }

            StopCoroutines();

            if (forced)
            {
                CompleteHide();
            }
            else
            {
                _currentCoroutine = StartCoroutine(HideCoroutine());
            }
        }

        /// <summary>
        /// The copied camera is disabled so it renders only on the explicit Render calls.
        /// RenderTexture.active is saved and restored, and the temporary camera is destroyed before
        /// the texture is returned.
        /// </summary>
        private static RenderTexture CreateTexture(Camera sourceCamera, Vector3 cameraPosition, Shader blurShader, int blurIterations, float blurSpread, bool canvas)
        {
            var cameraObject = new GameObject("BlurredBackgroundCamera");
            var renderCamera = cameraObject.AddComponent<Camera>();
            renderCamera.CopyFrom(sourceCamera);
            renderCamera.enabled = false;

            RenderTexture buffer = RenderTexture.active;
            
            // For the main camera while Game exists, the mask starts from the navigator's default
            // mask instead of the camera's current one. Characters and location UI are then
            // removed, plus the 3D map for the main camera.
            int originalCullingMask = Game.Instance != null && sourceCamera == Camera.main ? Game.Instance.CameraNavigator.GetDefaultCullingMask() : renderCamera.cullingMask;
            
            // Width is (Screen.width + 2 × horizontal safe field) × 0.5 and height is
            // (Screen.height + top + bottom) × 0.5, both rounded up. For example, 1080 × 1920 with
            // margins 0, 60 and 40 gives 540 × 1010, with a 24-bit depth buffer.
            var texture = new RenderTexture(Mathf.CeilToInt((Screen.width + DeviceUtils.SafeArea.GetHorizontalScreenSafeField() * 2f) * TextureSizeCoefficient), Mathf.CeilToInt((Screen.height + DeviceUtils.SafeArea.GetTopScreenSafeField() + DeviceUtils.SafeArea.GetBottomScreenSafeField()) * TextureSizeCoefficient), 24)
            {
                autoGenerateMips = false,
                antiAliasing = 1
            };

            RenderTexture.active = texture;
            renderCamera.targetTexture = texture;
            renderCamera.transform.position = cameraPosition;
            var maskToHide = sourceCamera == Camera.main ? LayerMask.GetMask(LayersHelper.LayerCharacters, LayersHelper.LayerLocationUi, LayersHelper.Map3d) : LayerMask.GetMask(LayersHelper.LayerCharacters, LayersHelper.LayerLocationUi);
            renderCamera.cullingMask = originalCullingMask & ~maskToHide;

            // With the canvas, the scene is rendered unblurred and the blur effect is attached to
            // the UI camera instead. Without it, BlurModified sits on the scene camera itself.
            if (canvas)
            {
                renderCamera.Render();
                CanvasRenderToTexture(sourceCamera, ref texture, blurShader, blurIterations, blurSpread);
            }
            else
            {
                var blurImageEffect = cameraObject.AddComponent<BlurModified>();
                blurImageEffect.SmallTextureDivider = 2;
                blurImageEffect.blurShader = blurShader;
                blurImageEffect.iterations = blurIterations;
                blurImageEffect.blurSpread = blurSpread;
                renderCamera.Render();
            }

            RenderTexture.active = buffer;
            renderCamera.targetTexture = null;
            Destroy(cameraObject);

            return texture;
        }

        /// <summary>
        /// The main canvas is switched to ScreenSpaceCamera for one render, using an orthographic
        /// copy of the source camera that sees only the UI layer. With clear flags set to Nothing,
        /// the UI draws over the scene already in the texture. Afterwards the canvas is set to
        /// ScreenSpaceOverlay with no camera.
        /// </summary>
        private static void CanvasRenderToTexture(Camera sourceCamera, ref RenderTexture texture, Shader blurShader, int blurIterations, float blurSpread)
        {
            var canvas = UIUtils.MainCanvas;
            var uiCameraObject = new GameObject("BlurredUICamera");
                
            var blurImageEffectUI = uiCameraObject.AddComponent<BlurModified>();
            blurImageEffectUI.SmallTextureDivider = 2;
            blurImageEffectUI.blurShader = blurShader;
            blurImageEffectUI.iterations = blurIterations;
            blurImageEffectUI.blurSpread = blurSpread;
                
            var uiRenderCamera = uiCameraObject.AddComponent<Camera>();
            uiRenderCamera.CopyFrom(sourceCamera);
            uiRenderCamera.orthographic = true;

            uiRenderCamera.clearFlags = CameraClearFlags.Nothing;
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = uiRenderCamera;
            uiRenderCamera.cullingMask = LayerMask.GetMask(LayersHelper.UI);
            uiRenderCamera.targetTexture = texture;
            uiRenderCamera.Render();
            uiRenderCamera.targetTexture = null;
            
            Destroy(uiCameraObject);
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            canvas.worldCamera = null;
        }

        /// <summary>
        /// Waits one frame, then raises alpha by deltaTime × 3.3 each frame, capped at 1. At 60 fps
        /// that is about 0.055 per frame, or about 19 frames. Once the image is opaque, the camera
        /// hide request is renewed.
        /// </summary>
        private IEnumerator AppearCoroutine()
        {
            yield return null;

            while (_target.color.a < 1f)
            {
                var color = _target.color;
                var alpha = color.a + Time.deltaTime * AppearSpeed;
                _target.color = new Color(color.r, color.g, color.b, Mathf.Min(1f, alpha));
                yield return null;
            }
            
            LockRequest.UnlockReference(ref _cameraHideRequest);
            
            if(Game.Instance != null)
            {
                _cameraHideRequest = Game.Instance.CameraNavigator.HideLocationForPerformance();
            }

            _currentCoroutine = null;
        }

        /// <summary>
        /// Reaches the same end state as AppearCoroutine within the current call.
        /// </summary>
        private void ForcedShow()
        {
            var color = _target.color;
            color = new Color(color.r, color.g, color.b, 1f);
            _target.color = color;
            
            LockRequest.UnlockReference(ref _cameraHideRequest);

            if(Game.Instance != null)
            {
                _cameraHideRequest = Game.Instance.CameraNavigator.HideLocationForPerformance();
            }
        }

        /// <summary>
        /// Mirror of AppearCoroutine, lowering alpha to 0 and then finishing through CompleteHide.
        /// </summary>
        private IEnumerator HideCoroutine()
        {
            yield return null;

            while (_target.color.a > 0f)
            {
                var color = _target.color;
                var alpha = color.a - Time.deltaTime * AppearSpeed;
                _target.color = new Color(color.r, color.g, color.b, Mathf.Max(0f, alpha));
                yield return null;
            }

            CompleteHide();
        }

        private void CompleteHide()
        {
            if (_currentCoroutine != null)
            {
                StopCoroutine(_currentCoroutine);
                _currentCoroutine = null;
            }

            _target.gameObject.SetActive(false);
            ClearTexture();
        }

        /// <summary>
        /// ReferenceEquals is used because an image whose Unity object has been destroyed compares
        /// equal to null with ==, yet it can still be found by reference as a key. Its texture is
        /// destroyed without touching the dead image. The key is kept with a null value.
        /// </summary>
        private void ClearTexture()
        {
            if (_textures != null && !ReferenceEquals(_target, null) && _textures.ContainsKey(_target))
            {
                if (_target != null)
                {
                    _target.texture = null;
                }

                Destroy(_textures[_target]);
                _textures[_target] = null;
            }

            if (_target != null)
            {
                _target.transform.SetSiblingIndex(_originalSiblingIndex);
            }
        }

        /// <summary>
        /// Draws the current target behind its siblings until ClearTexture restores the recorded
        /// index.
        /// </summary>
        public void SetAsFirstSibling()
        {
            _target.transform.SetAsFirstSibling();
        }
    }
}
