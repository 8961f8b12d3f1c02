using System;

namespace Sh.Checkers
{
	/// <summary>
	/// One condition of a checker case: its check, the message when it fails, and the dialog that
	/// may resolve the failure and then resume the action.
	/// </summary>
	public abstract class BaseSingleChecker
	{
		protected CheckerCase OwnerCheckerCase { get; private set; }

		public void SetOwnerCheckerCase(CheckerCase checkerCase)
		{
			OwnerCheckerCase = checkerCase;
		}

		public abstract bool Check();

		protected abstract bool InternalCheck();

		public abstract string GetNotificationMessage();

		public abstract bool HasDialog();

		public abstract void ShowDialog(Action successCallback);
	}
}
