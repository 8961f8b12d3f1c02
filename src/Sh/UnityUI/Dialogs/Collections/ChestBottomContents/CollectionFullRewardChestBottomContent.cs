/*
 * Bottom content for a fully rewarded chest. Init stores an optional dialog and a collector's pass
 * manager; the click hides that dialog if one was given, then opens the collector's pass dialog
 * through the manager.
 */
using Sh.Collections;

namespace Sh.UnityUI.Dialogs.Collections.ChestBottomContents
{
    public class CollectionFullRewardChestBottomContent : UnityEngine.MonoBehaviour
    {
        private BaseDialog _dialogToHide;
        private ICollectorsPassManager _manager;

        public void OnCollectorsPassClick()
        {
            if (_dialogToHide != null)
                _dialogToHide.Hide(true);
            _manager.OpenCollectorPassDialog();
        }

        public void Init(BaseDialog dialogToHide, ICollectorsPassManager manager)
        {
            _dialogToHide = dialogToHide;
            _manager = manager;
        }
    }
}
