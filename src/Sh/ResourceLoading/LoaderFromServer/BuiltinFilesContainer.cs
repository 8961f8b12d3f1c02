/*
 * Read-only container for files shipped under "Preload/" in the app's Resources. A "builtin"
 * versions manifest in that folder is loaded lazily on the first query. Each file is stored as a
 * TextAsset named after the file plus "." plus its version. Removing, saving and WWW access throw
 * InvalidOperationException.
 */
using Sh.Utils;
using UnityEngine;
using UnityEngine.Assertions;
using Log = Sh.Utils.Log;

namespace Sh.ResourceLoading.LoaderFromServer
{
	class BuiltinFilesContainer : IResourceLoaderFilesContainer
	{
		private ResourcesVersions _versions;
		
		public void RemoveFile(string name)
		{
			throw new System.InvalidOperationException("BuiltinFilesContainer cannot remove files");
		}

		public void SaveFile(string name, byte[] bytes, long version)
		{
			throw new System.InvalidOperationException("BuiltinFilesContainer cannot save files");
		}

		public bool ContainsWithVersion(string name, long serverVersion, long size)
		{
			LazyInit();
			// A file counts as present only when the manifest lists it at exactly the server's
			// version. If the version matches but the size differs, an error is logged and the
			// file is treated as absent.
			if (!_versions.Contains(name) || _versions.Version(name) != serverVersion)
			{
				return false;
			}
			
			if (_versions.Size(name) != size)
			{
				Log.Logger.Error("BuiltinFilesContainer same version wrong size : " + name);
				return false;
			}
			
			return true;
		}

		public byte[] GetFileData(string name)
		{
			LazyInit();
			// The version comes from the builtin manifest, not from the caller. For example,
			// "a.bin" listed at version 7 loads resource "Preload/a.bin.7".
			var resourceName = GetFolder() + name + "." + _versions.Version(name);
			var textAsset = Resources.Load<TextAsset>(resourceName);
			if (textAsset == null)
			{
				Log.Logger.Error("BuiltinFilesContainer.GetFileData no resource for " + name + " (" + resourceName + ")");
				return null;
			}

			return textAsset.bytes;
		}

		public WWW GetFileAsWWW(string name)
		{
			throw new System.InvalidOperationException("BuiltinFilesContainer cannot load files as WWW");
		}

		private void LazyInit()
		{
			if (_versions != null) return;
			
			_versions = new ResourcesVersions();
			var versionsFile = Resources.Load<TextAsset>(GetManifestFileName());
			Assert.IsNotNull(versionsFile);
			
			_versions.LoadFromString(versionsFile.text);
		}

		private static string GetFolder()
		{
			return "Preload/";
		}

		private static string GetManifestFileName()
		{
			return GetFolder() + "builtin";
		}
	}
}
