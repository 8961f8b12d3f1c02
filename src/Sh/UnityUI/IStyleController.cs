/*
 * Tracks a current StyleType, applies it to a provider, and pushes or pops styles.
 */
namespace Sh.UnityUI
{
	public interface IStyleController
	{
		StyleType GetCurrentStyle();

		void ApplyCurrentStyle(IStyleProvider provider);
		void PushStyle(StyleType style);
		void PopStyle(StyleType style);
	}
}
