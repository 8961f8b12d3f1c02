using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Tutorial;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using Xunit;

namespace Sh.Tests
{
    /// <summary>
    /// The GUI framework as the game's code uses it: dialogs opened through Main's GuiManager
    /// (from blank placeholder prefabs), their closing, the dialogs queue and tooltips; then the
    /// rules of the UI pieces: tweens, ability description placeholders, character tooltip buttons,
    /// tutorial steps built on the client.
    /// </summary>
    [Collection("PlayerLoop")]
    public class UiTests
    {
        private static IGuiManager Gui()
        {
            if (Main.Instance == null)
            {
                new GameObject("Main").AddComponent<Main>();
            }
            Main.Instance.GuiManager.CloseActiveDialogs();
            return Main.Instance.GuiManager;
        }

        [Fact]
        public void MessageDialogRunsOkAndClosesAfterItsHideAnimation()
        {
            IGuiManager gui = Gui();
            bool ok = false;
            SimpleDialog dialog = GuiFactory.ShowMessage("Caption", "Text", "OK", () => ok = true);
            Assert.True(gui.HasDialog<SimpleDialog>());

            dialog.OnOkButton();
            Assert.True(ok);
            Assert.False(gui.HasActiveDialogs());      // closing counts from the start of the hide
            PlayerLoop.RunFrame(0.5f);                  // the fade ends, the dialog is removed
            Assert.True(dialog == null);
        }

        [Fact]
        public void QueuedDialogWaitsUntilTheOpenOneCloses()
        {
            IGuiManager gui = Gui();
            SimpleDialog first = gui.ShowDialog<SimpleDialog>();
            BaseDialog queued = null;
            gui.DialogsQueue.ShowQueuedDialog<SimpleDialog>(dialog => queued = dialog);
            Assert.Null(queued);
            Assert.True(gui.DialogsQueue.HasQueuedDialogs());

            first.Hide(true);
            Assert.NotNull(queued);
            Assert.NotSame(first, queued);
            Assert.False(gui.DialogsQueue.HasQueuedDialogs());
        }

        [Fact]
        public void CloseCallbacksRunOnceAndCloseActiveDialogsEmptiesTheStack()
        {
            IGuiManager gui = Gui();
            SimpleDialog dialog = gui.ShowDialog<SimpleDialog>();
            gui.ShowDialog<SimpleDialog>();
            int closed = 0;
            dialog.AddCloseCallback(() => closed++);

            gui.CloseActiveDialogs();
            dialog.Hide(true);
            Assert.Equal(1, closed);
            Assert.False(gui.HasActiveDialogs());
        }

        [Fact]
        public void TooltipIsShownUnderItsOwnerAndRemovedOnHide()
        {
            IGuiManager gui = Gui();
            SimpleDialog owner = gui.ShowDialog<SimpleDialog>();
            SimpleTooltip tooltip = gui.ShowTooltip<SimpleTooltip>(owner, Vector3.zero).Init("Hint", SimpleTooltip.ArrowPointing.Up);
            Assert.Same(owner.transform, tooltip.transform.parent);

            tooltip.Hide();
            PlayerLoop.RunFrame(0.1f);
            Assert.True(tooltip == null);
        }

        [Fact]
        public void TweenPositionEasesToItsTargetThenRunsItsCallbacksOnce()
        {
            var go = new GameObject("Panel");
            go.transform.localPosition = new Vector3(-13, 0);
            int finished = 0;
            TweenPosition tween = TweenPosition.Begin(go, 0.5f, new Vector3(827, 0));
            tween.method = UITweener.Method.EaseOut;
            tween.onFinished = new List<EventDelegate> { new EventDelegate(() => finished++) };

            PlayerLoop.RunFrame(0.25f);
            Assert.True(go.transform.localPosition.x > 407);   // eased out: past the half way at half time
            Assert.Equal(0, finished);
            PlayerLoop.RunFrame(0.25f);
            PlayerLoop.RunFrame(0.25f);
            Assert.Equal(827, go.transform.localPosition.x);
            Assert.Equal(1, finished);
            Object.Destroy(go);
        }

        [Fact]
        public void ReplacementsNumberRepeatedKeysAndMergeDifferingValuesIntoRanges()
        {
            var min = new AbilityDescriptionReplacementsInfo(null);
            min.Add("{dmg}", "5");
            min.Add("{dmg}", "7");
            min.Add("{cd}", "2");
            Assert.Equal("5/7 in 2", min.Replace("{dmg}/{dmg:2} in {cd}"));

            var max = new AbilityDescriptionReplacementsInfo(null);
            max.Add("{dmg}", "9");
            max.Add("{cd}", "2");
            min.Merge(max);
            Assert.Equal("[5-9] in 2", min.Replace("{dmg} in {cd}"));
        }

        [Fact]
        public void CharacterTooltipOffersTheButtonsOfItsTypeButNotHiddenOnesNorVisitingOneself()
        {
            var stranger = new Character(Game.Id + 7, "Rival", 3, 1200, null, null, null);
            Assert.True(CharacterTooltipContext.CreateForClanInfo("Clan", 5, null).HasButtons());

            CharacterTooltipContext visitOnly = CharacterTooltipContext.CreateWithCopyChangesAndType(stranger, null, CharacterTooltipContext.Type.FakeVisit);
            Assert.True(visitOnly.HasButtons());
            visitOnly.HideButtonByType(CharacterTooltipContext.ButtonType.Visit);
            Assert.False(visitOnly.HasButtons());

            var self = new Character(Game.Id, "Me", 3, 1200, null, null, null);
            Assert.False(CharacterTooltipContext.CreateWithCopyChangesAndType(self, null, CharacterTooltipContext.Type.FakeVisit).HasButtons());
        }

        [Fact]
        public void BuiltTutorialStepKeepsItsSubstepsAndEachActionIsMadeFromItsExtension()
        {
            TutorialStep step = TutorialStepBuilder.Create()
                .AddActionScrollToUiElement("ShopButton")
                .AddSubstep()
                .AddActionShowNpc("npc_knight", "LID.Tutorial.Hello")
                .Build();

            Assert.Equal(2, step.SubstepsList.Count);
            TutorialAction scroll = step.SubstepsList[0].ActionsList[0];
            BaseTutorialAction scrollAction = BaseTutorialAction.Create(scroll, null, false, false);
            Assert.IsType<TutorialActionScrollToUiElement>(scrollAction);
            Assert.Equal(TutorialAction.Types.Type.TUTORIAL_SCROLL_TO_UI_ELEMENT, scrollAction.Type);
            Assert.False(scrollAction.IsComplete());

            // A kind this client has no action for (the NPC's bubble) completes at once.
            BaseTutorialAction npc = BaseTutorialAction.Create(step.SubstepsList[1].ActionsList[0], null, false, false);
            Assert.Equal(TutorialAction.Types.Type.TUTORIAL_SHOW_NPC, npc.Type);
            Assert.True(npc.IsComplete());
        }
    }
}
