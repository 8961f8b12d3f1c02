/*
 * Sends tracker events to an Android Java helper, passing the event name and its flattened
 * parameter string. Events are sent only after the GDPR check has finished, and the safe wrapper
 * reports any exception silently so it does not reach the caller.
 */
using Sh;
using System;
using UnityEngine;
using Sh.Stats.MyTracker;

namespace Sh.Stats.MyTracker
{
	public class MyTrackerStatistics
	{
		public MyTrackerStatistics()
		{
		}

		static private MyTrackerEvent CreateEvent(string eventName)
		{
			var myTrackerEvent = new MyTrackerEvent(eventName);

			try
			{}
			catch(Exception exception)
			{
				ErrorHandler.SilentReportException("MyTrackerStatistics.CreateEvent exception", exception);
			}

			return myTrackerEvent;
		}
		
		/// <summary>
		/// Exceptions from SendEvent, including those from the Java bridge, are reported here and
		/// not rethrown.
		/// </summary>
		void SendEventSafe(MyTrackerEvent statisticsEvent)
		{
			try
			{
				SendEvent(statisticsEvent);
			}
			catch(Exception exception)
			{
				ErrorHandler.SilentReportException("MyTrackerStatistics.SendEvent exception", exception);
			}
		}
		
		void SendEvent(MyTrackerEvent statisticsEvent)
		{
			if (!CheckGDPRTask.IsFinished)
			{
				return;
			}

			// The parameters are flattened only after the GDPR check, so no string is built while
			// events are being dropped.
			var parameters = statisticsEvent.CreateParametersString();
			var javaClass = new AndroidJavaClass("com.my.hustlecastle.StatisticsHelper");
			javaClass.CallStatic("sendMyTrackerEvent", new object[] { statisticsEvent.Name , parameters });
		}
	}
}
