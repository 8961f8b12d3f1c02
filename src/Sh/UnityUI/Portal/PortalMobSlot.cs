/*
 * Shows one required mob icon: the image loads through the icon loader, and only then is it shown
 * and resized to the sprite's native size.
 */
using Sh.ResourceLoading.Icons;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Portal {
  public class PortalMobSlot : MonoBehaviour {
    [SerializeField] Image _mobImage;
    [SerializeField] RawIconLoader _iconLoader;

    public void Init(string mobSprite) {
      _iconLoader.Load(
        _mobImage,
        () => {
          _mobImage.gameObject.SetActive(true);
          _mobImage.SetNativeSize();
        },
        mobSprite
      );
    }
  }
}
