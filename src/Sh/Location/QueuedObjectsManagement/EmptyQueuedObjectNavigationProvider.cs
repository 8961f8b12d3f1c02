using UnityEngine;

namespace Sh.Location.QueuedObjectsManagement
{
	public class EmptyQueuedObjectNavigationProvider : IQueuedObjectNavigationProvider
	{
		private EmptyQueuedObjectNavigationProvider()
		{
		}

		public Vector3 GetBubblePosition()
		{
			return Vector3.zero;
		}

		public bool IsActive()
		{
			return false;
		}

		public void DisplayInBubble(UnityUI.Screens.MainScreenComponents.IQueuedObjectIcon queuedObjectsObserver)
		{
		}

		public QueuedObjectsProviderPriority GetBubblePriority()
		{
			return new QueuedObjectsProviderPriority();
		}

		private static IQueuedObjectNavigationProvider _instance;

		/// <summary>
		/// Created on first read and reused afterwards; the private constructor leaves this
		/// property as the only way to get an instance.
		/// </summary>
		public static IQueuedObjectNavigationProvider Instance => _instance ?? (_instance = new EmptyQueuedObjectNavigationProvider());
	}
}
