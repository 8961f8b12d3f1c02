/*
 * Lists every locale from Localization, ordered by Order, as a checkable item, with the current
 * locale checked. Picking the current locale only shows a message. Picking another locale asks for
 * confirmation, and Ok stores it as the next locale and reloads the scene, so the new language
 * takes effect through the reload.
 */
using System;
using System.Linq;
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Sh.UI
{
	public class SelectLanguageDialog : BaseDialog
	{
		[SerializeField] private GridLayoutGroup _container;
		[SerializeField] private GameObject _prefabLanguageItem;

		protected void Awake()
		{
			var locales = Localization.Locales.OrderBy(locale => locale.Order);
			foreach (var locale in locales)
			{
				GameObject languageItem = Object.Instantiate(_prefabLanguageItem);
				languageItem.transform.SetParent(_container.transform, false);
				LanguageItem languageItemScript = languageItem.GetComponent<LanguageItem>();
				languageItemScript.Init(locale, SelectLocale);
				if (locale == Localization.CurrentLocale)
				{
					languageItemScript.SetChecked(true);
				}
			}
		}

		public override void HandleBack()
		{
			Close();
		}

		private void Close()
		{
			Hide();
		}

		/// <summary>
		/// Static because it uses no dialog state. The cancel callback is null, so Cancel leaves
		/// the locale unchanged.
		/// </summary>
		static void SelectLocale(Locale locale)
		{
			if (locale == Localization.CurrentLocale)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ConfirmLanguage.AlreadySelected"));
				return;
			}

			GuiFactory.ShowQuestion(
				Localization.Get("LID.ConfirmLanguage.Title"),
				Localization.Get("LID.ConfirmLanguage.Text"),
				Localization.Get("LID.Window.Button.Ok"),
				Localization.Get("LID.Window.Button.Cancel"),
				() =>
				{
					Localization.SetNextLocale(locale);
					Main.Instance.SceneController.Reload(ReloadReason.SwitchLanguage);
				},
				null);
		}
	}
}
