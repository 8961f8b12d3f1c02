/*
 * Shows a 3D model of a defence subtype inside a UI RawImage by rendering it offscreen. Render
 * creates the render texture once and replaces any previous model with one built by a UI-placement
 * factory. It then points that model's own child camera at the texture, limited to a dedicated
 * layer. Hide only turns off the backdrop, and OnDestroy releases the camera target, the texture
 * and the model.
 */
using Sh.Defence;
using Sh.UI;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Defence
{
    public class DefenceUIModelRenderer : MonoBehaviour
    {
        [SerializeField]
        private GameObject _back;
        [SerializeField]
        private RawImage _target;

        private RenderTexture _texture;
        private LocationDefenceObjectFactory _objectsFactory;
        private IDefenceSubtypeRecord _defenceRecord;
        private ILocationDefenceObject _currentDefenceObject;
        private Camera _renderCamera;

        protected void Awake()
        {
            _objectsFactory = new LocationDefenceObjectFactory(LocationDefenceObject.PlacementType.UI);
        }

        public void Render(IDefenceSubtypeRecord record)
        {
            _defenceRecord = record;
            if (_texture == null)
            {
                var rect = _target.rectTransform.rect;
                // The texture is sized once, on the first Render, at 1.2 times the target's
                // on-screen pixel size, rounded up. A 200 by 150 rect on a canvas scaled by 2
                // gives 480 by 360. Later size changes of the target are not picked up.
                var width = Mathf.CeilToInt(_target.canvas.scaleFactor * rect.width * 1.2f);
                var height = Mathf.CeilToInt(_target.canvas.scaleFactor * rect.height * 1.2f);
                _texture = new RenderTexture(width, height, 16);
                // The texture has no mipmaps and no multisampling, and the 16 in the constructor
                // requests a 16-bit depth buffer.
                _texture.autoGenerateMips = false;
                _texture.antiAliasing = 1;
                _target.texture = _texture;
            }
            _back.SetActive(true);
            if (_currentDefenceObject != null)
                _currentDefenceObject.Destroy();
            _currentDefenceObject = _objectsFactory.CreateForRecord(_defenceRecord);
            _renderCamera = _currentDefenceObject.gameObject.GetComponentInChildren<Camera>();
            // A model without a camera cannot be rendered here, so it is destroyed and logged. The
            // backdrop has already been shown at this point.
            if (_renderCamera == null)
            {
                Logger.Error(@"DefenceUIModelRenderer.Render no camera in object " + record.Data.Name);
                _currentDefenceObject.Destroy();
                _currentDefenceObject = null;
                return;
            }
            _currentDefenceObject.gameObject.name = @"RenderToUI_" + _currentDefenceObject.gameObject.name;
            _renderCamera.targetTexture = _texture;
            _renderCamera.clearFlags = CameraClearFlags.SolidColor;
            // The camera's culling mask and the model's layers are both set to the render-to-UI
            // layer, so this camera draws only objects on that layer.
            _renderCamera.cullingMask = LayerMask.GetMask(LayersHelper.LayerRenderToUI);
            LayersHelper.SetLayerRecursively(LayerMask.NameToLayer(LayersHelper.LayerRenderToUI), _currentDefenceObject.gameObject);
        }

        public void Hide()
        {
            // Leaves the current model object alive; it is replaced on the next Render or
            // destroyed in OnDestroy.
            _back.SetActive(false);
        }

        protected void OnDestroy()
        {
            if (_renderCamera != null)
            {
                // The camera is detached from the texture before the texture is destroyed.
                _renderCamera.targetTexture = null;
                _renderCamera = null;
            }
            if (_texture != null)
            {
                Destroy(_texture);
                _texture = null;
            }
            if(_currentDefenceObject != null)
            {
                _currentDefenceObject.Destroy();
                _currentDefenceObject = null;
            }
        }
    }
}
