/*
 * Keeps a RectTransform square by setting the size along controlledAxis to the other axis's
 * current size every frame, in edit mode as well as play mode.
 */
using UnityEngine;

namespace Sh.UnityUI
{
    [RequireComponent(typeof(RectTransform))]
    [ExecuteInEditMode]
    public class SquareItemSizeController : MonoBehaviour
    {
        public RectTransform.Axis controlledAxis;
        RectTransform _rect;

        private void Awake()
        {
            _rect = (RectTransform)transform;
        }

        private void Start()
        {
            Update();
        }

        private void Update()
        {
            _rect.SetSizeWithCurrentAnchors(controlledAxis, controlledAxis == RectTransform.Axis.Horizontal ? _rect.rect.height : _rect.rect.width);
        }
    }
}
