/*
 * Unit photo that can be shown in a RawImage and then released.
 */
using UnityEngine.UI;

namespace Sh.Units.Photo
{
    public interface IUnitPhotoResult
    {
        void ApplyTo(RawImage image);
        void Release();
    }
}
