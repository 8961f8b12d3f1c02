/*
 * Shows and hides a blurred background, optionally from a camera position or into a RawImage.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public interface IBlurredBackgroundDisplay
    {
        void Show(Vector3 cameraPosition, BlurSettings settings);
        void Show(BlurSettings settings);
        /// <summary>
        /// Because of ref, these overloads can assign a different RawImage to the caller's
        /// variable.
        /// </summary>
        void Show(ref RawImage image, Vector3 cameraPosition, BlurSettings settings);
        void Show(ref RawImage image, BlurSettings settings);

        void SetAsFirstSibling();

        void Hide(bool forced);
        void Hide(ref RawImage image);
    }
}
