/*
 * Shows a click-catching object and routes its EventTrigger's PointerClick entry to the given
 * callback, replacing any earlier listeners. First throws if the trigger has no PointerClick
 * entry.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Linq;

namespace Sh.UnityUI
{
	public class CrusadeManagementClickInterceptor : MonoBehaviour
	{
		public void Activate(System.Action<BaseEventData> callback)
		{
			gameObject.SetActive(true);
			var item = _eventTrigger.triggers.First(t => t.eventID == EventTriggerType.PointerClick);
			item.callback.RemoveAllListeners();
			item.callback.AddListener(callback.Invoke);
		}

		public void Deactivate()
		{
			gameObject.SetActive(false);
		}

		[SerializeField] private EventTrigger _eventTrigger;
	}
}
