using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The generic resource view prefab that ResourceIcons instantiates under a parent.
    /// </summary>
    public class ResourceGenericView : MonoBehaviour
    {
    }
}
