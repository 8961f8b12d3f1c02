/*
 * A tooltip that forwards a trophy to its TrophiesDialog for placement or for the detail view,
 * then closes. Init must be called first with the dialog and an optional close callback.
 */
using System;

namespace Sh.UnityUI.Dialogs.Trophy
{
    public class TrophyInfoTooltip : BaseTooltip
    {
        private TrophyData _data;
        private TrophiesDialog _trophiesDialog;
        private Action _closeCallback;

        public void Init(TrophyData data, TrophiesDialog trophiesDialog, Action closeCallback)
        {
            _data = data;
            _trophiesDialog = trophiesDialog;
            _closeCallback = closeCallback;
        }

        public void OnSetButtonClick()
        {
            _trophiesDialog.TrySetTrophyToPlacement(_data);
            Hide();
        }

        public void OnInfoButtonClick()
        {
            _trophiesDialog.ShowTrophyInfo(_data);
            Hide();
        }

        /// <summary>
        /// Every close, including the ones after either button, calls the callback after the base
        /// hide.
        /// </summary>
        public override void Hide()
        {
            base.Hide();
            if (_closeCallback != null)
            {
                _closeCallback();
            }
        }
    }
}
