/*
 * Inventory slot decorator that is set up from a decorator provider and can be hidden.
 */
namespace Sh.UnityUI
{
    public interface IInventoryItemDecorator
    {
        void Init(InventoryItemDecoratorProvider decoratorProvider);

        void Hide();
    }
}
