/*
 * Chat view lifecycle with show, hide, visibility check, context button and counter; OnDestroy
 * carries an IChatLifeCycle argument.
 */
using System;
using static Sh.UnityUI.Screens.MainScreen;

namespace Sh.UnityUI
{
    public interface IChatLifeCycle
	{
		event Action<IChatLifeCycle> OnDestroy;
		
		void Show();
		void Hide();
		bool IsShowNow();
		ContextButton CreateContextButton();
		void SetCounter(int value);
	}
}
