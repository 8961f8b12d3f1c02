using System;
using System.Linq;

namespace Sh.Checkers
{
	/// <summary>
	/// Runs a case's checkers in order; the first that fails decides.
	/// </summary>
	public static class ComplexChecker
	{
		public static bool Check(CheckerCase checkerCase)
		{
			return checkerCase.Checkers.All(checker => checker.Check());
		}

		/// <summary>
		/// False when a checker fails: its dialog is shown (given the retry callback), or else its
		/// message.
		/// </summary>
		public static bool CheckAndShowDialog(this CheckerCase checkerCase, Action retryCallback)
		{
			var failed = checkerCase.Checkers.FirstOrDefault(checker => !checker.Check());
			if (failed == null)
			{
				return true;
			}

			if (failed.HasDialog())
			{
				failed.ShowDialog(retryCallback);
			}
			else
			{
				Main.Instance.GuiManager.ShowMessage(failed.GetNotificationMessage());
			}

			return false;
		}

		/// <summary>
		/// The message of the first failing checker, or null when all pass.
		/// </summary>
		public static string GetRestrictMessage(CheckerCase checkerCase)
		{
			var failed = checkerCase.Checkers.FirstOrDefault(checker => !checker.Check());
			return failed == null ? null : failed.GetNotificationMessage();
		}
	}
}
