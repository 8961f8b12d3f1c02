/*
 * Binds a cached unit portrait to a RawImage and owns one reference to it. Each static Apply finds
 * the component tied to that image or adds one, then asks UnitsPhotoContainer for the photo. Init
 * releases the previous photo before taking the new one, so each component holds at most one
 * reference. Destroying the component releases its reference, letting the cache dispose the photo
 * later.
 */
using Sh.Battle;
using Sh.ServerInteraction;
using Sh.Units.Photo;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.Units
{
    public class UnitPhotoComponent : MonoBehaviour
    {
        private IUnitPhotoResult _photo;
        private RawImage _image;
        private ImagePosition _defaultImagePosition;

        public static void Apply(RawImage image, Unit unit)
        {
            Apply(image, unit, UnitPhotoSettings.Default);
        }

        public static void Apply(RawImage image, Unit unit, UnitPhotoSettings settings)
        {
            FindOrCreateUnitPhotoComponent(image).Init(
                image,
                UnitsPhotoContainer.Instance.Get(unit, settings)
            );
        }
        
        public static void Apply(RawImage image, UnitEntry unitEntry)
        {
            FindOrCreateUnitPhotoComponent(image).Init(
                image,
                UnitsPhotoContainer.Instance.Get(unitEntry, UnitPhotoSettings.Default)
            );
        }

        public static void Apply(RawImage image, UnitViewEntry unitViewEntry)
        {
            FindOrCreateUnitPhotoComponent(image).Init(
                image,
                UnitsPhotoContainer.Instance.Get(unitViewEntry, UnitPhotoSettings.Default)
            );
        }

        public static void Apply(RawImage image, Battle.BattleUnit battleUnit, UnitPhotoSettings settings)
        {
            FindOrCreateUnitPhotoComponent(image).Init(
                image,
                UnitsPhotoContainer.Instance.Get(battleUnit, settings)
            );
        }

        public static void Apply(RawImage image, BattleObject battleObject, UnitPhotoSettings settings)
        {
            FindOrCreateUnitPhotoComponent(image).Init(
                image,
                UnitsPhotoContainer.Instance.Get(battleObject, settings)
            );
        }

        public static void Apply(RawImage image, ServerInteraction.BattleUnit battleUnit, UnitPhotoSettings settings)
        {
            FindOrCreateUnitPhotoComponent(image).Init(
                image,
                UnitsPhotoContainer.Instance.Get(battleUnit, settings)
            );
        }

        private static UnitPhotoComponent FindOrCreateUnitPhotoComponent(RawImage image)
        {
            // Matches by the stored image rather than taking the first component. A new component
            // has no image yet and gets one in Init.
            UnitPhotoComponent[] components = image.gameObject.GetComponents<UnitPhotoComponent>();
            for(int i = 0; i < components.Length; i++)
            {
                if(components[i]._image == image)
                {
                    return components[i];
                }
            }

            return image.gameObject.AddComponent<UnitPhotoComponent>();
        }

        /// <summary>
        /// Release runs first so the layout saved at the previous Init is restored before the
        /// current one is saved. Otherwise the saved values would be the altered ones. The
        /// container has already added the reference this component now owns.
        /// </summary>
        private void Init(RawImage image, IUnitPhotoResult photo)
        {
            Release();
            
            _image = image;
            SaveImagePosition();
            
            _photo = photo;
            _photo.ApplyTo(image);
        }

        protected void OnDestroy()
        {
            Release();
        }

        /// <summary>
        /// Repeated calls release the photo only once because the field is nulled. Each call puts
        /// back the layout saved at the last Init.
        /// </summary>
        private void Release()
        {
            if (_photo != null)
            {
                _photo.Release();
                _photo = null;
            }
            
            RestoreImagePosition();
        }

        /// <summary>
        /// Does nothing before the first Init, while _image is null.
        /// </summary>
        private void RestoreImagePosition()
        {
            if (_image != null)
            {
                _image.rectTransform.pivot = _defaultImagePosition.Pivot;
                _image.rectTransform.sizeDelta = _defaultImagePosition.SizeDelta;
                _image.transform.localPosition = _defaultImagePosition.LocalPosition;
            }
        }

        private void SaveImagePosition()
        {
            if (_image != null)
            {
                _defaultImagePosition.LocalPosition = _image.transform.localPosition;
                _defaultImagePosition.Pivot = _image.rectTransform.pivot;
                _defaultImagePosition.SizeDelta = _image.rectTransform.sizeDelta;
            }
        }

        /// <summary>
        /// Pivot is stored as a Vector3, and its z is dropped when assigned back to the Vector2
        /// pivot.
        /// </summary>
        private struct ImagePosition
        {
            public Vector3 LocalPosition;
            public Vector3 Pivot;
            public Vector2 SizeDelta;
        }
    }
}
