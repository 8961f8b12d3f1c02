/*
 * Tracks the HTTP download of one named resource for any number of caller handles. AddRequest
 * returns a LoadingResourceRequest that reads progress and result from this loader. When the last
 * handle cancels before the download finishes, the loader completes as Cancelled. Restart begins a
 * new attempt, and success, failure and cancellation are all reported through the completion
 * callback. The owner then uses ShouldRetry, HadErrors and GetLeftSecondsToRetry to decide what
 * comes next. The attempt count is compared with the configured maximum to end retries.
 */
using Sh.ResourceLoading.Requests;
using Sh.ServerInteraction;
using static Sh.Statistics;
using Sh.UnityUI;
using Sh.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sh.ResourceLoading.LoaderFromServer
{
	public class SingleResourceLoader
	{
		private readonly string _name;
		private HttpCommand _loader;
		private Action<SingleResourceLoader> _onComplete;
		private float _progress;
		private byte[] _result;
		private ResourcesRequestState _state = ResourcesRequestState.Loading;
		private readonly List<LoadingResourceRequest> _requests = new List<LoadingResourceRequest>();
		private ResourcesRequestResult _resultState = ResourcesRequestResult.Unknown;
		private int _attemptsCount;
		private readonly int _maxAttemptsCount;
		private long _version;
		private float _lastFailTime;

		
		public SingleResourceLoader(string name, Action<SingleResourceLoader> onComplete, int maxAttemptsCount, long version)
		{
			_name = name;
			_version = version;
			_onComplete = onComplete;
			_maxAttemptsCount = maxAttemptsCount;
		}

		public int AttemptsCount => _attemptsCount;
		
		private ResourcesRequestState GetState()
		{
			return _state;
		}

		private ResourcesRequestResult GetResultState()
		{
			return _resultState;
		}

		public void SetNoFreeSpace()
		{
			_resultState = ResourcesRequestResult.FailedNoFreeSpace;
		}

		public IResourcesRequest<FakeRequestResult> AddRequest()
		{
			var request = new LoadingResourceRequest(this);
			_requests.Add(request);
			return request;
		}

		/// <summary>
		/// Cancels only while not Finished, and the cancellation still reaches the owner through
		/// the completion callback.
		/// </summary>
		private void RemoveRequest(LoadingResourceRequest request)
		{
			_requests.Remove(request);
			if (_requests.Count == 0 && _state != ResourcesRequestState.Finished)
			{
				CompleteWithState(ResourcesRequestState.Cancelled, ResourcesRequestResult.Unknown);
			}
		}

		public bool IsCancelled()
		{
			return _state == ResourcesRequestState.Cancelled;
		}

		public void Restart()
		{
			ClearLoader();
			_state = ResourcesRequestState.Loading;
			// The count rises before each request, so the first attempt is 1. From the second
			// attempt on, a random value is added to the URL.
			_attemptsCount++;
			_loader = new HttpCommand(GameSettings.GameUrls.ResourcesUrl + _name, OnSuccess, OnProgress, OnFail, 1, HttpCommandTimeoutType.NoProgressForShortTime);
			_loader.SetDisconnectDisplayType(DisconnectionDisplayType.ResourceLoader);
			if (ShouldUseGzippedResponse(_name))
			{
				_loader.SetAcceptGzippedResponses(true);
			}

			if (_attemptsCount > 1)
			{
				_loader.AddRandomToUrl();
			}

			// The version is sent as the "v" query parameter on every attempt.
			_loader.AddRequestParameter("v", _version.ToString());
			_loader.Start();
		}

		private static bool ShouldUseGzippedResponse(string fileName)
		{
			// Gzip is requested only when the global setting is on and the name does not contain
			// "unity3d".
			return GameSettings.AcceptGzippedResponses && !fileName.Contains("unity3d");
		}

		public void MarkAsOutdatedVersionAndPrepareRetry(long newVersion)
		{
			// Resetting attempts also gives the new version a full set of retries. The
			// WaitingForRetry state makes the owner re-queue the loader.
			_version = newVersion;
			_attemptsCount = 0; //prevent going to the loaded state
			_state = ResourcesRequestState.WaitingForRetry;
		}

		public bool OutOfRetryAttempts()
		{
			return _attemptsCount >= _maxAttemptsCount;
		}

		/// <summary>
		/// With a maximum of 3, a failure on attempt 1 or 2 waits for a retry. After attempt 3, 3
		/// &gt;= 3 finishes the loader as Failed.
		/// </summary>
		public void MarkAsInvalidDataAndPrepareRetry()
		{
			if (OutOfRetryAttempts())
			{
				_state = ResourcesRequestState.Finished;
				_resultState = ResourcesRequestResult.Failed;
			}
			else
			{
				_state = ResourcesRequestState.WaitingForRetry;
				_resultState = ResourcesRequestResult.Unknown;
			}
		}

		private void OnSuccess(byte[] bytes)
		{
			// Success here only means bytes arrived. The owner still checks version and size and
			// may mark the loader for a retry.
			_result = bytes;
			_loader.Dispose();
			CompleteWithState(ResourcesRequestState.Finished, ResourcesRequestResult.Success);
		}

		private void OnProgress(float progress)
		{
			// Progress is never reset on Restart, so with the max it never goes backward across
			// attempts.
			_progress = Mathf.Max(progress, _progress);
		}

		private void OnFail(string errorString)
		{
			// This timestamp drives GetLeftSecondsToRetry.
			_lastFailTime = Time.unscaledTime;
			//at least 1 try has failed. do not return to Loaded, because we did not verify result
			MarkAsInvalidDataAndPrepareRetry();
			_onComplete.Invoke(this);
		}

		private void CompleteWithState(ResourcesRequestState state, ResourcesRequestResult result)
		{
			_state = state;
			_resultState = result;
			_onComplete.Invoke(this);
		}

		public byte[] GetResult()
		{
			return _result;
		}

		public string GetName()
		{
			return _name;
		}

		public long GetVersion()
		{
			return _version;
		}

		public void Dispose()
		{
			ClearLoader();
			_requests.Clear();
			_onComplete = null;
		}

		private void ClearLoader()
		{
			if (_loader != null)
			{
				_loader.Dispose();
				_loader = null;
			}
		}

		public bool IsSuccess()
		{
			return _resultState.Succeeded();
		}

		public bool ShouldRetry()
		{
			return _state == ResourcesRequestState.WaitingForRetry;
		}

		public bool HadErrors()
		{
			// For example, 1 attempt in WaitingForRetry gives true, 2 attempts while Loading give
			// true, and 1 attempt while Loading gives false.
			return (_attemptsCount > 0 && _state == ResourcesRequestState.WaitingForRetry) || _attemptsCount > 1;
		}

		public float GetLeftSecondsToRetry()
		{
			// The value turns negative once the delay has passed. For example, a failure at 10.0
			// with a delay of 2 read at 11.5 gives 0.5.
			return _lastFailTime + GameSettings.HttpReconnectDelay - Time.unscaledTime;
		}

		/// <summary>
		/// After Cancel, the handle drops its parent and from then on reports finished, zero
		/// progress, no success and an Unknown result.
		/// </summary>
		private class LoadingResourceRequest : IResourcesRequest<FakeRequestResult>
		{
			private SingleResourceLoader _parent;

			public LoadingResourceRequest(SingleResourceLoader parent)
			{
				_parent = parent;
			}

			public float GetProgress()
			{
				return _parent == null ? 0 : _parent._progress;
			}

			public void Cancel()
			{
				if (_parent != null)
				{
					_parent.RemoveRequest(this);
					_parent = null;
				}
			}

			public bool IsFinished()
			{
				return _parent == null || _parent.GetState().Finished();
			}

			public bool Succeeded()
			{
				return _parent != null && _parent.GetResultState().Succeeded();
			}

			public ResourcesRequestResult GetResultState()
			{
				return _parent?.GetResultState() ?? ResourcesRequestResult.Unknown;
			}

			public FakeRequestResult GetResult()
			{
				return Succeeded() ? FakeRequestResult.Instance : null;
			}
		}
	}
}
