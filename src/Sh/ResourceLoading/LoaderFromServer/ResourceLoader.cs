/*
 * Fetches resources from the server and locates their local copies. The required version and size
 * come from ResourcesVersions. A file is served from the downloaded container when it matches, and
 * otherwise from the builtin one. Downloads are SingleResourceLoader instances, one per name,
 * shared by every caller who asks for that name. TryStartNextLoader moves loaders from the queued
 * collection into the loading collection, up to a concurrency cap. The cap grows by one after each
 * saved download, up to three, and falls back to one after a failure. OnOneResourceComplete checks
 * version and size, saves the bytes, decides on retries and restarts the queue on the next frame.
 */
using Sh.ResourceLoading.Requests;
using Sh.ServerInteraction;
using Sh.UnityUI;
using Sh.Utils;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Assertions;
using Log = Sh.Utils.Log;

namespace Sh.ResourceLoading.LoaderFromServer
{
	public class ResourceLoader
	{
		/// <summary>
		/// Each loader gets up to three attempts, and concurrency ranges from one to three,
		/// starting at one.
		/// </summary>
		private const int MaxAttemptsCount = 3;
		private const int MinSimultaneousLoadings = 1;
		private const int MaxSimultaneousLoadings = 3;
		
		private readonly SingleResourceLoaderCollection _queuedRequests;
		private readonly SingleResourceLoaderCollection _loadingRequests;
		private readonly ResourcesVersions _resourcesVersions;
		
		private readonly IResourceLoaderFilesContainer _builtin;
		private readonly IResourceLoaderFilesContainer _downloaded;
		
		private int _currentSimultaneousLoadings;

		
		public ResourceLoader(ResourcesVersions resourcesVersions)
		{
			_queuedRequests = new SingleResourceLoaderCollection();
			_loadingRequests = new SingleResourceLoaderCollection();
			_builtin = new BuiltinFilesContainer();
			_downloaded = new DownloadedFilesContainer(GetDownloadedFilePath);
			_currentSimultaneousLoadings = MinSimultaneousLoadings;
			_resourcesVersions = resourcesVersions;
		}

		public void Delete(string name)
		{
			if (!ContainsFile(name))
			{
				return;
			}

			_downloaded.RemoveFile(name);
		}


		public IResourcesRequest<FakeRequestResult> LoadAsync(string name)
		{
			if (ContainsFile(name))
			{
				return new ReadyRequest<FakeRequestResult>(FakeRequestResult.Instance);
			}

			if (!_resourcesVersions.Contains(name))
			{
				Sh.Utils.Log.Logger.Warning("ResourcesManager.LoadAsync resource versions does not contain file " + name);
				// Unknown names get an already-finished request whose result is null instead of
				// FakeRequestResult.Instance.
				return new ReadyRequest<FakeRequestResult>(null);
			}
			
			// Reaching here means there is no matching local copy. Any downloaded copy with
			// another version or size is deleted before the download is joined or queued.
			_downloaded.RemoveFile(name); 
			
			// Joining an existing loader through AddRequest lets one HTTP download serve every
			// caller asking for the same name.
			if (_loadingRequests.Contains(name))
			{
				return _loadingRequests.Get(name).AddRequest();
			}

			if (_queuedRequests.Contains(name))
			{
				return _queuedRequests.Get(name).AddRequest();
			}
			
			// The loader captures the version at queue time. On completion it is compared with
			// whatever version is current then.
			var newResourceLoader = new SingleResourceLoader(name, OnOneResourceComplete, MaxAttemptsCount, _resourcesVersions.Version(name));
			_queuedRequests.Add(newResourceLoader);
			TryStartNextLoader();
			return newResourceLoader.AddRequest();
		}

		/// <summary>
		/// Runs for success, failure and cancellation alike. The loader leaves both collections
		/// first, so it can be re-queued at the front or disposed.
		/// </summary>
		private void OnOneResourceComplete(SingleResourceLoader resource)
		{
			_loadingRequests.TryRemove(resource);
			_queuedRequests.TryRemove(resource);
			
			if (resource.IsSuccess())
			{
				var resourceName = resource.GetName();
				var exists = _resourcesVersions.Contains(resourceName);
				if (exists)
				{
					var resourceVersion = resource.GetVersion();
					var currentVersion = _resourcesVersions.Version(resourceName);
					bool sameVersion = resourceVersion == currentVersion;
					bool sameSize = resource.GetResult().Length == _resourcesVersions.Size(resourceName);
					
					// If the required version changed during the download, the loader takes the
					// new version and retries with its attempt count reset.
					if (!sameVersion)
					{
						Sh.Utils.Log.Logger.Error("ResourceLoader.OnOneResourceComplete file " + resourceName
							+" downloaded with old version: " + resourceVersion + " required: " + currentVersion);
						resource.MarkAsOutdatedVersionAndPrepareRetry(currentVersion);
					}
					else if (!sameSize)
					{
						string message = "ResourceLoader.OnOneResourceComplete file " + resourceName
							+ " downloaded with wrong size: " + resource.GetResult().Length + " required: "
							+ _resourcesVersions.Size(resourceName);
						// A size mismatch is retried until attempts run out.
						// MarkAsInvalidDataAndPrepareRetry then finishes the loader as Failed.
						if (resource.OutOfRetryAttempts())
						{
							Log.Logger.Warning("Downloaded bytes: " + ByteUtils.GetFirstBytesAsPrintableString(resource.GetResult()));
							Log.Logger.Error(message); // Log this message only on the last attempt to collect errors that may go without retries
						}
						else
						{
							Log.Logger.Warning(message);
						}
						resource.MarkAsInvalidDataAndPrepareRetry();
					}
					else
					{
						// Bytes are turned into megabytes; for example, 5,242,880 bytes gives 5.0,
						// compared with the value from DeviceUtils.GetFreeSpace.
						var dataRequiresMegabytes = (resource.GetResult().Length) / 1024.0 / 1024.0;
						var freeMegabytes = DeviceUtils.GetFreeSpace();
						if (dataRequiresMegabytes > freeMegabytes)
						{
							resource.SetNoFreeSpace();
							Sh.UI.GuiFactory.ShowResourceLoadError("LID.NoFreeSpaceDialog.Title", 
								"LID.NoFreeSpaceDialog.Text", 
								"LID.NoFreeSpaceDialog.Button.Exit",
								Main.CloseGame);
							// Returning here skips saving, the retry decision, Dispose and the
							// queue restart. The dialog is given Main.CloseGame as its button
							// action.
							return;
						}

						_downloaded.SaveFile(resourceName, resource.GetResult(), currentVersion);
						IncreaseMaxSimultaneousLoadingsCount();
					}
				}
				else
				{
					Sh.Utils.Log.Logger.Error("ResourceLoader.OnOneResourceComplete missing file " + resourceName + " on server");
				}
			}
			else if (!resource.IsCancelled())
			{
				// Any failure other than cancellation drops concurrency back to one.
				ResetMaxSimultaneousLoadingsCount();
			}

			if (resource.ShouldRetry())
			{
				Log.Logger.Warning(
					$"ResourceLoader failed '{resource.GetName()}' : scheduled retry {resource.AttemptsCount + 1}/{MaxAttemptsCount}");
				// Re-added at the front so the retry runs before loaders that have not started.
				_queuedRequests.AddToFront(resource);
			}
			else
			{
				if (!resource.IsSuccess())
				{
					if (!resource.IsCancelled())
					{
						ErrorHandler.LogError("ResourceLoader failed '" + resource.GetName() + "'", Statistics.ClientErrorType.ResourceLoaderError);
					}
					else
					{
						Log.Logger.Warning("ResourceLoader cancelled: '" + resource.GetName() + "'");
					}
					
                    ErrorHandler.CheckAndReportBadNetworkState();
				}
				
				// Dispose clears the caller handles and the callback, so nothing further reaches
				// this loader.
				resource.Dispose();
			}

			if (_queuedRequests.Count() > 0)
			{
				// With the default delay of 0 the coroutine yields once, so the next start happens
				// on the following frame.
				Main.Instance.StartCoroutine(TryStartNextLoaderWithDelay());
			}
		}

		private void IncreaseMaxSimultaneousLoadingsCount()
		{
			if (_currentSimultaneousLoadings < MaxSimultaneousLoadings)
			{
				_currentSimultaneousLoadings++;
				Log.Logger.Log("ResourceLoader.IncreaseMaxSimultaneousLoadingsCount: " + _currentSimultaneousLoadings);
			}
		}

		public void ResetMaxSimultaneousLoadingsCount()
		{
			_currentSimultaneousLoadings = MinSimultaneousLoadings;
			Log.Logger.Log("ResourceLoader.ResetMaxSimultaneousLoadingsCount: " + _currentSimultaneousLoadings);
		}

		private IEnumerator TryStartNextLoaderWithDelay(float delay = 0)
		{
			if (delay > 0)
			{
				yield return new WaitForSeconds(delay);
			}
			else
			{
				yield return null;
			}

			TryStartNextLoader();
		}

		/// <summary>
		/// Does nothing when the queue is empty or the cap is reached. A front loader that failed
		/// recently is rescheduled once the reconnect delay has passed, plus 0.05 seconds.
		/// </summary>
		private void TryStartNextLoader()
		{
			if (_queuedRequests.Count() == 0 || _loadingRequests.Count() >= _currentSimultaneousLoadings)
			{
				return;
			}

			var loader = _queuedRequests.Front();
			if (loader.HadErrors() && loader.GetLeftSecondsToRetry() > 0)
			{
				Main.Instance.StartCoroutine(TryStartNextLoaderWithDelay(loader.GetLeftSecondsToRetry() + 0.05f));
				return;
			}

			//Wait until errored loader is finished.
			if (_loadingRequests.Count() > 0)
			{
				// A queued loader with earlier errors starts only when nothing else is loading. No
				// new loader joins while the front loading one has errors.
				if (loader.HadErrors() || _loadingRequests.Front().HadErrors())
				{
					return;
				}
			}
			
			_loadingRequests.Add(loader);
			_queuedRequests.Remove(loader);
			loader.Restart();
			// Scheduling another try for the next frame lets further queued loaders fill any
			// remaining slots.
			Main.Instance.StartCoroutine(TryStartNextLoaderWithDelay());
		}

		public static string GetDownloadedFilePath(string name)
		{
			// For example, "ui/a.png" maps to persistentDataPath/Assets/ui/a.png.
			// DownloadedFilesContainer then appends ".<version>" to that path.
			return Path.Combine(Application.persistentDataPath, Path.Combine("Assets/", name));
		}

		public bool ContainsFile(string name)
		{
			return GetFilePlacement(name) != FilePlacement.NoFile;
		}

		/// <summary>
		/// A version of 0 is treated as no file. The downloaded copy is checked first, so it wins
		/// when both copies match the version and size.
		/// </summary>
		private FilePlacement GetFilePlacement(string name)
		{
			var currentVersion = _resourcesVersions.Version(name);
			if (currentVersion == 0)
			{
				return FilePlacement.NoFile;
			}

			if (_downloaded.ContainsWithVersion(name, currentVersion, _resourcesVersions.Size(name)))
			{
				return FilePlacement.Downloaded;
			}

			if (_builtin.ContainsWithVersion(name, currentVersion, _resourcesVersions.Size(name)))
			{
				return FilePlacement.Builtin;
			}

			return FilePlacement.NoFile;
		}

		public byte[] GetFileData(string name)
		{
			switch(GetFilePlacement(name))
			{
			case FilePlacement.Downloaded:
				return _downloaded.GetFileData(name);
			case FilePlacement.Builtin:
				return _builtin.GetFileData(name);
			}

			Sh.Utils.Log.Logger.Error("ResourceLoader.GetFileData no file " + name);
			return null;
		}

		/// <summary>
		/// Returns the downloaded copy only if it matches the server version. Otherwise it reads
		/// the builtin copy at the version its own manifest lists, without comparing that to the
		/// server's.
		/// </summary>
		public byte[] GetBuiltin(string name)
		{
			if (_resourcesVersions.Contains(name)
				&& _downloaded.ContainsWithVersion(name, _resourcesVersions.Version(name), _resourcesVersions.Size(name)))
			{
				return _downloaded.GetFileData(name);
			}
			return _builtin.GetFileData(name);
		}
		
		public WWW GetFileAsWWW(string name)
		{
			switch(GetFilePlacement(name))
			{
			case FilePlacement.Downloaded:
				return _downloaded.GetFileAsWWW(name);
			case FilePlacement.Builtin:
				// BuiltinFilesContainer throws InvalidOperationException for WWW access, so a
				// builtin placement ends in that exception.
				return _builtin.GetFileAsWWW(name);
			}

			Sh.Utils.Log.Logger.Error("ResourceLoader.GetFileAsWWW no file " + name);
			return null;
		}

		public long GetServerVersion(string name)
		{
			return _resourcesVersions.Version(name);
		}

		private enum FilePlacement
		{
			NoFile,
			Builtin,
			Downloaded,
		}
	}
}
