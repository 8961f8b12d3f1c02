/*
 * Main menu panel of the gemstone room. Its public Show methods raise OnPanelSelected with the
 * target panel type, which the dialog handles by switching panels. Init hides the progress bar;
 * while the room has active diffuse elements, a coroutine shows progress and remaining time once a
 * second until no time is left, then hides the bar. The panel has no info or back buttons and
 * hides any tooltip it is asked to fill.
 */
using System;
using System.Collections;
using Sh.Rooms.Gemstomes;
using Sh.UnityUI.ProgressBars;
using Sh.UnityUI.Dialogs.Tourney;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Gemstones.GemstonesRoomMain
{
    public class EnchantmentMainPanel : BaseEnchantmentPanel
    {
        [SerializeField] private GameObject _progressBarRoot;
        [SerializeField] private ValueProgressBar _craftPieceProcessingProgressBar;
        
        internal event Action<EnchantmentPanelType> OnPanelSelected;

        internal override EnchantmentPanelType Type => EnchantmentPanelType.Main;

        internal override void Init(GemstonesRoom gemstonesRoom)
        {
            // Hidden first so that a re-Init with nothing diffusing leaves the bar off.
            _progressBarRoot.SetActive(false);
            if (gemstonesRoom.HasActiveDiffuseElements())
            {
                StartCoroutine(InitProgressBar(gemstonesRoom));
            }
        }

        public override bool HasInfoAndBackButton()
        {
            return false;
        }

        public override void PrepareInfoTooltip(SimpleTooltipWithHeaderLeftAligned tooltip)
        {
            tooltip.Hide();
        }

        private IEnumerator InitProgressBar(GemstonesRoom gemstonesRoom)
        {
            _progressBarRoot.SetActive(true);

            // The full duration is read once and the seconds left are re-read each tick. Example:
            // full 600, left 150 sets progress 450 of 600 and the text from FormatSeconds(150, 2).
            int maxDuration = gemstonesRoom.GetRealDiffuseFullDuration();
            int leftSeconds = gemstonesRoom.GetRealDiffuseSecondsLeft();
            while (leftSeconds > 0)
            {
                _craftPieceProcessingProgressBar.SetProgress(maxDuration, maxDuration - leftSeconds);
                _craftPieceProcessingProgressBar.SetText(DateUtils.FormatSeconds(leftSeconds, 2));
                yield return new WaitForSeconds(1);
                leftSeconds = gemstonesRoom.GetRealDiffuseSecondsLeft();
            }
            
            _progressBarRoot.SetActive(false);
        }

        public void ShowUpgradeEquipment()
        {
            // Checked so a click while the dialog is disabled, and therefore unsubscribed, raises
            // nothing.
            if (OnPanelSelected != null)
            {
                OnPanelSelected(EnchantmentPanelType.UpgradeEquipment);
            }
        }

        public void ShowUpgradeGemstone()
        {
            if (OnPanelSelected != null)
            {
                OnPanelSelected(EnchantmentPanelType.UpgradeGemstone);
            }
        }

        public void ShowModificationGemstone()
        {
            if (OnPanelSelected != null)
            {
                OnPanelSelected(EnchantmentPanelType.ModificationGemstone);
            }
        }
        
        public void ShowCraftPiecesProcessing()
        {
            if (OnPanelSelected != null)
            {
                OnPanelSelected(EnchantmentPanelType.CraftPieceProcessing);
            }
        }
    }
}
