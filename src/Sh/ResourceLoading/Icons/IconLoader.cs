using UnityEngine;
using UnityEngine.UI;

namespace Sh.ResourceLoading.Icons
{
    /// <summary>
    /// Puts a named icon on its image: the name is set first, then LoadIcon loads it.
    /// </summary>
    public class IconLoader : MonoBehaviour
    {
        [SerializeField] private Image _image;

        private string _iconName;

        public void SetIconName(string iconName)
        {
            _iconName = iconName;
        }

        public void LoadIcon()
        {
            RawIconLoader.Load(_image, _iconName, null);
        }
    }
}
