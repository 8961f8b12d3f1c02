/*
 * Tutorial that starts, reports whether it is complete, and takes input from a UI GameObject.
 */
using UnityEngine;

namespace Sh.Tutorial
{
	public interface ICustomTutorialDialog
	{
		void StartTutorial();
		bool IsComplete();
		void OnInput(GameObject ui);
	}
}
