using Sh.Settings;

namespace Sh.Location.BackToLocationExecution {
	
	/// <summary>
	/// Переход в интерфейс магазина магазина
	/// </summary>
	public class OpenShopExecution: IBackToLocationExecution{

		private readonly CategoryType _shopCategory;
		
		public OpenShopExecution(CategoryType shopCategory) {
			_shopCategory = shopCategory;
		}

		public void Execute() {
			Main.Instance.GuiManager.CloseActiveDialogs();
			Game.Instance.Location.SetState(new LocationState.MainStateShop(_shopCategory));
		}

		/// <summary>
		/// Высокий приоритет - всегда выполнеяем переход на необходимую категорию магазина
		/// </summary>
		public int GetPriority() {
			return 1;
		}
	}
}
