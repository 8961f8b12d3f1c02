/*
 * Keeps downloaded files on disk as "<full path>.<version>", so the version is the last extension
 * and one version per name is expected. Full paths come from the delegate given to the
 * constructor. On the first query for a name, its version and size are read by scanning the
 * directory and cached in a dictionary. SaveFile and RemoveFile keep that cache in step with the
 * disk. A version of 0 marks a missing file throughout.
 */
using Sh.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using UnityEngine;
using UnityEngine.Assertions;
using Object = UnityEngine.Object;
using Log = Sh.Utils.Log;

namespace Sh.ResourceLoading.LoaderFromServer
{
	internal class DownloadedFilesContainer : IResourceLoaderFilesContainer
	{
		/// <summary>
		/// Caches misses as well as hits. A Nonexistent entry stays cached until SaveFile
		/// overwrites it, because RemoveFile drops only entries for files that exist.
		/// </summary>
		private readonly Dictionary<string, FileInfo> _fileNameToVersion =
			new Dictionary<string, FileInfo>();

		private readonly Func<string, string> _getFullFilePath;

		public DownloadedFilesContainer(Func<string, string> getFullFilePath)
		{
			_getFullFilePath = getFullFilePath;
		}
		
		private FileInfo GetFileInfo(string fileName)
		{
			if (!_fileNameToVersion.ContainsKey(fileName))
			{
				_fileNameToVersion[fileName] = CreateFileInfo(fileName);
			}
			
			return _fileNameToVersion[fileName];
		}
		
		private FileInfo CreateFileInfo(string fileNameRelativeToAssets)
		{
			var fileName = _getFullFilePath(fileNameRelativeToAssets);
			var dir = Path.GetDirectoryName(fileName);
			if (!Directory.Exists(dir))
			{
				return FileInfo.Nonexistent;
			}
			
			// The pattern matches every "<name>.<anything>", including names with extra suffixes.
			// The filter on the next step trims those.
			var foundFileVersions = new List<string>(Directory.GetFiles(dir, Path.GetFileName(fileName) + ".*"));
			if (foundFileVersions.Count == 0)
			{
				return FileInfo.Nonexistent;
			}
			//filter files like: fileName.1234.mp3 (when searching for fileName.912)
			FilterFoundFilesWithMultipleExtensions(foundFileVersions, fileName);
			
			// Two surviving candidates, such as "a.png.3" and "a.png.4", mean the version is
			// ambiguous. All candidates are deleted and the file reads as missing, so it will be
			// downloaded again.
			if (foundFileVersions.Count != 1)
			{
				Log.Logger.Error("DownloadedFilesContainer.ReadVersion: " + foundFileVersions.Count + " versions for file " + fileName);
				foreach (var file in foundFileVersions)
				{
					File.Delete(file);
				}

				return FileInfo.Nonexistent;
			}

			if (foundFileVersions[0].Length <= fileName.Length)
			{
				Log.Logger.Error("DownloadedFilesContainer.ReadVersion wrong file names length: " + foundFileVersions[0] + " vs " + fileName);
				return FileInfo.Nonexistent;
			}
			
			// GetExtension of "a.png.12" gives ".12", and stripping the dot leaves "12". A
			// non-numeric suffix such as "tmp" fails to parse and counts as missing.
			var versionStr = Path.GetExtension(foundFileVersions[0]);
			if (versionStr.Length > 0)
			{
				versionStr = versionStr.Substring(1);
			}

			if (!long.TryParse(versionStr, out var version))
			{
				Log.Logger.Error("DownloadedFilesContainer.ReadVersion cannot parse fileVersion " + versionStr);
				return FileInfo.Nonexistent;
			}
			
			// The size comes from the file on disk, rebuilt from the parsed version.
			return new FileInfo
			{
				Version = version,
				Size = new System.IO.FileInfo(fileName + "." + version).Length,
			};
		}

		/// <summary>
		/// Filters the list in place. The index is stepped back after RemoveAt so the element that
		/// shifted into that slot is still checked.
		/// </summary>
		private static void FilterFoundFilesWithMultipleExtensions(IList<string> existingSimilarFiles,
			string searchingFileFullFilePath)
		{
			// Dots are counted over the whole path, and candidates share the same directory, so
			// dots in folder names cancel out. Searching "a.png" expects 2 dots: "a.png.12" stays
			// and "a.png.12.mp3" (3 dots) is dropped.
			int howManyExtensionsExpected = GetExtensionsCount(searchingFileFullFilePath) + 1;
			for (int fileIndex = 0; fileIndex < existingSimilarFiles.Count; fileIndex++)
			{
				int extensionsCount = GetExtensionsCount(existingSimilarFiles[fileIndex]);
				if (howManyExtensionsExpected != extensionsCount)
				{
					Log.Logger.Error("DownloadedFilesContainer.ReadVersion file with multiple extensions: " +
						existingSimilarFiles[fileIndex] + " while searching for " + searchingFileFullFilePath);
					existingSimilarFiles.RemoveAt(fileIndex);
					fileIndex--;
				}
			}
		}

		private static int GetExtensionsCount(string fullFileName)
		{
			return fullFileName.Count(c => c == '.');
		}

		private bool ContainsAny(string fileName)
		{
			return GetFileInfo(fileName).FileExists();
		}

		public bool ContainsWithVersion(string file, long version, long size)
		{
			// 0 is the missing marker, so a request for version 0 can never match a stored file.
			if (version == 0)
			{
				Log.Logger.Warning("ContainsWithVersion version is 0 for: " + file);
				return false;
			}

			var fileInfo = GetFileInfo(file);

			if (version != fileInfo.Version)
			{
				return false;
			}
			
			if (size != fileInfo.Size)
			{
				Log.Logger.Error("DownloadedFilesContainer same version wrong size: " + file);
				return false;
			}
			
			return true;
		}
		
		public byte[] GetFileData(string name)
		{
			if (!ContainsAny(name))
			{
				Log.Logger.Error("ResourceLoader.GetFileData no file " + name);
				return null;
			}

			var fileName = _getFullFilePath(name);
			var fileInfo = GetFileInfo(name);
			return InternalReadAllBytes(fileName + "." + fileInfo.Version);
		}

		public WWW GetFileAsWWW(string name)
		{
			if (!ContainsAny(name))
			{
				Log.Logger.Error("ResourceLoader.GetFileAsWWW no file " + name);
				return null;
			}

			var fileName = _getFullFilePath(name);
			var fileInfo = GetFileInfo(name);
			return new WWW("file:///" + fileName + "." + fileInfo.Version);
		}

		/// <summary>
		/// The cache entry is dropped only after a successful delete, so the next query rescans the
		/// disk. If access is denied, the entry stays.
		/// </summary>
		public void RemoveFile(string name)
		{
			var fileInfo = GetFileInfo(name);
			if (fileInfo.FileExists())
			{
				try
				{
					File.Delete(_getFullFilePath(name) + "." + fileInfo.Version);
					_fileNameToVersion.Remove(name);
					Log.Logger.LogFormat("DownloadedFilesContainer.RemoveFile {0}", name);
				}
				catch (UnauthorizedAccessException ex)
				{
					ErrorHandler.CriticalError(ErrorType.FileSystemError, $"Failed remove file {name}. Error: {ex}");
				}
			}
		}

		[SecurityCritical]
		private static byte[] InternalReadAllBytes(string path)
		{
			// If access is denied, the empty initial array is returned rather than null. Other
			// exceptions propagate to the caller.
			var bytes = new byte[0];
			try
			{
				using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, false))
				{
					int startIndex = 0;
					
					long length = fileStream.Length;
					// 2147483647 is int.MaxValue. The whole file goes into one array, whose length
					// must fit an int.
					if (length > 2147483647L)
					{
						throw new Exception("Overflow file size: " + length + " in file " + path);
					}
					
					int num = (int) length;
					bytes = new byte[num];
					// Read may return fewer bytes than requested, so the offset advances until
					// every byte is in. A zero return before that means the file ended early.
					while (num > 0)
					{
						int numberOfSuccessfullyRead = fileStream.Read(bytes, startIndex, num);
						if (numberOfSuccessfullyRead == 0)
						{
							throw new Exception("Unexpected EOF: " + path);
						}

						startIndex += numberOfSuccessfullyRead;
						num -= numberOfSuccessfullyRead;
					}
				}
			}
			catch (UnauthorizedAccessException ex)
			{
				ErrorHandler.CriticalError(ErrorType.FileSystemError, $"Failed read bytes from {path}. Error: {ex}");
			}
			return bytes;
		}
		
		[SecurityCritical]
		private static void InternalWriteAllBytes(string path, byte[] bytes)
		{
			try
			{
				using (var fileStream = new FileStream(path, FileMode.Create, FileAccess.Write))
				{
					fileStream.Write(bytes, 0, bytes.Length);
				}
			}
			catch (UnauthorizedAccessException ex)
			{
				ErrorHandler.CriticalError(ErrorType.FileSystemError, $"Failed write bytes from {path}. Error: {ex}");
			}
		}

		/// <summary>
		/// The old version is removed first so that only one versioned file per name stays on disk,
		/// which CreateFileInfo needs. The cache is then set from the byte count instead of
		/// rescanning.
		/// </summary>
		public void SaveFile(string name, byte[] bytes, long version)
		{
			if (ContainsAny(name))
			{
				RemoveFile(name);
			}

			var fileName = _getFullFilePath(name);
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			InternalWriteAllBytes(fileName + "." + version, bytes);
			
			_fileNameToVersion[name] = new FileInfo
			{
				Version = version,
				Size = bytes.Length,
			};
		}

		/// <summary>
		/// A Version of 0 doubles as "no file", so a file saved with version 0 would read as
		/// missing.
		/// </summary>
		private struct FileInfo
		{
			public long Version;
			public long Size;

			public bool FileExists()
			{
				return Version != 0;
			}
			
			public static FileInfo Nonexistent => new FileInfo
			{
				Version = 0,
				Size = 0,
			};
		}
	}
}
