/*
 * Both Init methods start the Open coroutine, which hides the continue button, waits frame by
 * frame for the chest loader, then creates the animation behaviour and subscribes to its events.
 * The dialog passes the behaviour's slot-added event to its own listeners, and the animation end
 * shows the continue button before raising OnContinueButtonEnabled. _animation is the only shared
 * state: speed-up acts on it only once it exists, and Hide destroys and clears it before the base
 * dialog closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sh.ResourceLoading;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Chests;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// Opens a chest on screen: loads the chest model, then reveals the reward cards one by one;
    /// the continue button shows once the last card is out and closes the dialog.
    /// </summary>
    public class OpenChestDialog : BaseDialog
    {
        [SerializeField]
        private GameObject _continueButton;

        public event Action OnContinueButtonEnabled;

        public event Action OnSlotAdded;

        private DefaultOpenChestAnimationBehaviour _animation;

        public void InitAsChestRewards(int chestId, IList<Reward> rewards)
        {
            Chest chest = DataHelper.Chests.GetChest(chestId);
            // An unknown chest id still starts the opening, with an empty prefab id and no sound.
            StartCoroutine(Open(chest != null ? chest.Prefab : string.Empty, chest != null ? chest.Sound : null, rewards));
        }

        public void InitAsBossRewards(IList<Reward> rewards)
        {
            StartCoroutine(Open(ChestResourcesManager.KrakenChestScenePrefabName, null, rewards));
        }

        private IEnumerator Open(string prefabId, string sound, IList<Reward> rewards)
        {
            _continueButton.SetActive(false);
            ChestViewLoader loader = Main.Instance.ChestResourcesManager.LoadChest(prefabId);
            // Checked once per frame; until loading ends _animation stays null, so speed-up taps
            // do nothing.
            while (!loader.IsLoaded)
            {
                yield return null;
            }

            _animation = new DefaultOpenChestAnimationBehaviour(loader.GetPrefab(prefabId), sound, rewards);
            _animation.OnSlotAdded += SlotAdded;
            _animation.OnAnimationEnd += EnableContinueButton;
        }

        private void SlotAdded()
        {
            if (OnSlotAdded != null) OnSlotAdded();
        }

        private void EnableContinueButton()
        {
            _continueButton.SetActive(true);
            if (OnContinueButtonEnabled != null) OnContinueButtonEnabled();
        }

        /// <summary>
        /// A tap before the end skips the animation to its end.
        /// </summary>
        public void OnSpeedUpClick()
        {
            if (_animation != null) _animation.ForceShow();
        }

        public void OnContinueClick()
        {
            Hide();
        }

        public override void Hide(bool immediate = false)
        {
            if (_animation != null)
            {
                _animation.Destroy();
                // Cleared so a second Hide or a later speed-up tap does not reach the destroyed
                // behaviour.
                _animation = null;
            }
            base.Hide(immediate);
        }
    }
}
