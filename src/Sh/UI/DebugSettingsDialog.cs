/*
 * An empty dialog type that adds nothing to BaseDialog.
 */
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using UnityEngine;

namespace Sh.UI
{
  internal class DebugSettingsDialog : BaseDialog
  {
  }
}
