/*
 * Keeps the providers of queued location objects in priority order and lays the visible ones out
 * one after another by adding up their shifts. Registering, unregistering or any provider change
 * re-sorts the whole list, lays it out again and then raises ProvidersChanged. The navigation
 * bubble goes to whichever active navigation provider sorts first by bubble priority.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Sh.Location.QueuedObjectsManagement
{
	public class LocationObjectsQueue : ILocationObjectsQueue
	{
		public event Action ProvidersChanged;
		public static readonly Vector3 HeadPosition = new Vector3(-7.5f, 0.22f, GameSettings.QueueDefaultZ);
		private readonly List<IQueuedObjectsProvider> _providers;

		public LocationObjectsQueue()
		{
			_providers = new List<IQueuedObjectsProvider>();
		}

		public void RegisterProvider(IQueuedObjectsProvider provider)
		{
			_providers.Add(provider);
			provider.ProviderChanged += RefreshPositions;
			RefreshPositions();
		}

		public void UnregisterProvider(IQueuedObjectsProvider provider)
		{
			if (_providers.Contains(provider))
			{
				provider.ProviderChanged -= RefreshPositions;
				_providers.Remove(provider);
				RefreshPositions();
			}
		}

		private void RefreshPositions()
		{
			// Lowest priority sorts first, so it takes the head of the queue.
			_providers.Sort((a, b) => QueuedObjectsProviderPriority.Sort(a.GetPriority(), b.GetPriority(), a, b));
			var currentPosition = Vector3.zero;
			foreach (var provider in _providers)
			{
				if (!provider.Visible())
				{
					continue;
				}
				
				// Invisible providers take no room. Each visible provider starts where the shifts
				// before it end: with shifts (1,0,0) and (2,0,0), the second starts at (1,0,0) and
				// a third at (3,0,0).
				provider.SetShift(currentPosition);
				currentPosition += provider.GetShift();
			}

			if (ProvidersChanged != null)
			{
				ProvidersChanged();
			}
		}

		public IQueuedObjectNavigationProvider GetNavigationProvider()
		{
			var providers = _providers
					.Select(provider => provider.GetNavigationProvider())
					.Where(provider => provider != null && provider.IsActive())
					.ToList();
			providers.Sort((a, b) => QueuedObjectsProviderPriority.Sort(a.GetBubblePriority(), b.GetBubblePriority(), a, b));
			return providers.FirstOrDefault();
		}

		public void Dispose()
		{
			foreach (var provider in _providers)
			{
				if (provider != null)
				{
					provider.ProviderChanged -= RefreshPositions;
				}
			}

			_providers.Clear();
		}
	}
}
