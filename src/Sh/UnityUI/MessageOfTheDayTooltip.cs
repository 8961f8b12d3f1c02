/*
 * Tooltip with edit and delete actions for a message of the day; each button hides the tooltip
 * first and then calls the controller set by Init, which must be called before any click.
 */
namespace Sh.UnityUI {

    public class MessageOfTheDayTooltip : BaseTooltip {

        MessageOfTheDayViewController _controller;

        public void Init(MessageOfTheDayViewController messageOfTheDayController) {
            this._controller = messageOfTheDayController;
        }

        public void OnEditClicked () {
            Hide();
            _controller.Edit();
        }

        public void OnRemoveClicked () {
            Hide();
            _controller.Delete();
        }

    }

}
