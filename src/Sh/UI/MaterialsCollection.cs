/*
 * Holds four materials assigned in the inspector and exposes each through a read-only property, so
 * UI code gets the colored-icon, default, desaturate and silhouette materials from one component.
 */
using UnityEngine;

namespace Sh.UI
{
    public class MaterialsCollection : MonoBehaviour
    {
        [SerializeField]
        private Material _coloredIcon;
        public Material ColoredIconMaterial { get { return _coloredIcon; } }
        [SerializeField]
        private Material _defaultUI;
        public Material DefaultUIMaterial { get { return _defaultUI; } }
        [SerializeField]
        private Material _desaturate;
        public Material DesaturateMaterial { get { return _desaturate; } }
        [SerializeField]
        private Material _silhouette;
        public Material SilhouetteMaterial { get { return _silhouette; } }
    }
}
