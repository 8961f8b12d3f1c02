/*
 * Settings dialog with only the shared base behavior; its Awake and OnDestroy call the base setup
 * and teardown.
 */
using Sh.UnityUI;
using UnityEngine;

namespace Sh.UI
{
	public class SettingsDialogTutorial : SettingsDialogBase
	{
		private void Awake()
		{
			AwakeBase();
		}

		private void OnDestroy()
		{
			OnDestroyBase();
		}
	}
}
