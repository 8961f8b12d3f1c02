/*
 * Bundles the background, tutorial GUI, screen manager, holder pool and blur display into one
 * struct, so assigning it copies all five fields.
 */
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.GuiSystem;

namespace Sh.UnityUI
{
    public struct DialogManagerSetup
    {
        public DialogBackground dialogBackground;
        public TutorialGuiManager tutorialGuiManager;
        public ScreenManager screenManager;
        public GuiHoldersPool guiHoldersPool;
        public BlurredBackgroundDisplay blurredBackgroundDisplay;
    }
}
