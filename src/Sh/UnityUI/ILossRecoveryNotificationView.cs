/*
 * Loss recovery notice view with a title, description, OK button and handler, resource and spell
 * entries, and a close call.
 */
using System;
using Sh.Settings;

namespace Sh.UnityUI
{
	public interface ILossRecoveryNotificationView
	{
		void SetTitle(string text);
		void SetDescription(string text);
		void SetOkButton(string text, Action handler);

		void AddResource(ResourceType resource, int value);
		void AddSpell(string icon, int count);

		void Close();
	}
}
