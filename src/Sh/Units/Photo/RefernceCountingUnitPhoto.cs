/*
 * Shares one photo among several users. Each IncreaseReferenceCount pairs with a Release, and a
 * Release that leaves the count at zero or below runs the owner's callback. That callback does not
 * free the image. The owner frees it with Dispose, which releases the wrapped result and drops it.
 */
using System;
using UnityEngine.UI;

namespace Sh.Units.Photo
{
    public class RefernceCountingUnitPhoto : IUnitPhotoResult
    {
        private IUnitPhotoResult _photoFromPhotographer;
        private int _referenceCount;
        private readonly Action _onNoReferencesLeft;

        public RefernceCountingUnitPhoto(IUnitPhotoResult photoFromPhotographer, Action onNoReferencesLeft)
        {
            _photoFromPhotographer = photoFromPhotographer;
            _onNoReferencesLeft = onNoReferencesLeft;
        }

        public void ApplyTo(RawImage image)
        {
            _photoFromPhotographer.ApplyTo(image);
        }

        public void Release()
        {
            _referenceCount--;
            if (!HasReferences())
            {
                _onNoReferencesLeft();
            }
        }

        public void IncreaseReferenceCount()
        {
            _referenceCount++;
        }
        
        public bool HasReferences()
        {
            return _referenceCount > 0;
        }

        /// <summary>
        /// Called by the container when evicting; it does not look at the reference count.
        /// </summary>
        public void Dispose()
        {
            _photoFromPhotographer.Release();
            _photoFromPhotographer = null;
        }

        public int GetReferenceCount()
        {
            return _referenceCount; 
        }
    }
}
