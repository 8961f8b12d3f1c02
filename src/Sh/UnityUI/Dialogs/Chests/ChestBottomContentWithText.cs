/*
 * Creates a text-only block and places it in a chest content dialog's custom content area through
 * Decorate, which is the only way to give it text.
 */
using UnityEngine;
using Text = UnityEngine.UI.Text;

namespace Sh.UnityUI.Dialogs.Chests
{
	public class ChestBottomContentWithText : MonoBehaviour
	{
		[SerializeField] private Text _text;

		private void Init(string text)
		{
			_text.text = text;
		}

		public static void Decorate(ChestContentInfoDialog dialog, string text)
		{
			var chestContent = Main.Instance.GuiFactory.CreateGui<ChestBottomContentWithText>();
			chestContent.Init(text);
			dialog.SetCustomContent(chestContent.transform);
		}
	}
}
