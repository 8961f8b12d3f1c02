using System;
using Sh.UI;

namespace Sh.Checkers.Single
{
    /// <summary>
    /// Warns before a battle when ready spells are left out of free battle slots. The player may
    /// go on anyway (the case then counts the check as passed) or go back to place them.
    /// </summary>
    public class AllReadySpellsInUseChecker : CachedSingleChecker
    {
        private readonly Func<bool> _hasUnusedReadySpells;
        private readonly Action _beforeDialog;
        private readonly Action _onDecline;

        public AllReadySpellsInUseChecker(Func<bool> hasUnusedReadySpells, Action beforeDialog, Action onDecline)
        {
            _hasUnusedReadySpells = hasUnusedReadySpells;
            _beforeDialog = beforeDialog;
            _onDecline = onDecline;
        }

        protected override bool InternalCheck()
        {
            return !_hasUnusedReadySpells();
        }

        public override string GetNotificationMessage()
        {
            return Localization.Get("LID.Spells.NotAllReadySpellsInUse");
        }

        public override bool HasDialog()
        {
            return true;
        }

        public override void ShowDialog(Action successCallback)
        {
            if (_beforeDialog != null)
            {
                _beforeDialog();
            }

            GuiFactory.ShowQuestion(Localization.Get("LID.Attention"), GetNotificationMessage(),
                Localization.Get("LID.Spells.GoToBattle"), Localization.Get("LID.Cancel"),
                () =>
                {
                    AddThisToCache();
                    successCallback();
                },
                _onDecline);
        }
    }
}
