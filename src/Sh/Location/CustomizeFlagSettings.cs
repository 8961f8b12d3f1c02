using System.Linq;
using UnityEngine;

namespace Sh.Location
{
    /// <summary>
    /// The flag shapes a customized flag can take, by the mesh name of its item: a still and a
    /// waving mesh each.
    /// </summary>
    public class CustomizeFlagSettings : ScriptableObject
    {
        private const string Path = "Settings/CustomizeFlagSettings";

        [SerializeField]
        private LocationViewSettings.FlagMeshes[] _flags = new LocationViewSettings.FlagMeshes[0];

        public static CustomizeFlagSettings Load()
        {
            return Resources.Load<CustomizeFlagSettings>(Path);
        }

        /// <summary>
        /// An unknown name gives empty meshes (the flags keep theirs).
        /// </summary>
        public LocationViewSettings.FlagMeshes GetMeshes(string meshName)
        {
            return _flags.FirstOrDefault(flag => flag.name == meshName);
        }
    }
}
