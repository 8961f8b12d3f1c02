/*
 * Anything that can apply a given StyleType to itself.
 */
namespace Sh.UnityUI
{
	public interface IStyleProvider
	{
		void ApplyStyle(StyleType style);
	}
}
