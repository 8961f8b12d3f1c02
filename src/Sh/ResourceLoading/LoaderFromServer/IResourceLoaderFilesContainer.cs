using UnityEngine;

namespace Sh.ResourceLoading.LoaderFromServer
{
    /// <summary>
    /// Local storage of files downloaded from the server, each saved with a version.
    /// </summary>
    public interface IResourceLoaderFilesContainer
    {
        void RemoveFile(string name);

        void SaveFile(string name, byte[] bytes, long version);

        /// <summary>
        /// True only when the stored file matches the given server version and size, so it need not
        /// be downloaded again.
        /// </summary>
        bool ContainsWithVersion(string name, long serverVersion, long size);

        byte[] GetFileData(string name);

        /// <summary>
        /// Returns the stored file wrapped in a Unity WWW object.
        /// </summary>
        WWW GetFileAsWWW(string name);
    }
}
