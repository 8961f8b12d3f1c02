/*
 * Update prompt. Awake sets a localized description; the update button opens the app store only
 * when an update is flagged available, and hides the dialog in either case.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    public class UpdateGameDialog : BaseDialog {

        [SerializeField]
        private Text _descriptionLabel;

        private void Awake() {
            _descriptionLabel.text = Localization.Get( "LID.Update.Game.Description.GooglePlay" );
        }

        public void OnUpdateClicked() {
            if ( ClientVersionCommand.IsUpdateInStoreAvailable ) {
                DeviceUtils.OpenStoreOnApplication();
            }
            Hide( true );
        }
    }

}
