/*
 * Represents one chest in the clan resource reward row. Init shows the chest's required amount and
 * sprite and styles it by state. A click opens the chest content dialog with the chest, its state
 * and the points still missing.
 */
using Sh.Clans.ClanResource;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.ClanWars.ResourcePanel
{
    public class ClanResourceRewardSlot : MonoBehaviour
    {
        [SerializeField] private Image _normalFrame;
        [SerializeField] private GameObject _selectedFrame;
        [SerializeField] private GameObject _chains;
        [SerializeField] private Image _chestIcon;
        [SerializeField] private Text _resourceValue;
        private const float TransparentAlpha = 0.6f;
        private const float HalfTransparentAlpha = 0.8f;

        private ClanResourceRewardChest _resourceRewardChest;
        private ClanResourceRewardChestState _state;

        public void OnClick()
        {
            IClanResourceManager manager = Main.Instance.Session.ClanManager.GetClanResourceManager();
            // Missing points are computed only for unreached chests: a requirement of 500 with 320
            // collected gives 180, and every other state passes 0.
            int requiredPointsForNextChest = _state == ClanResourceRewardChestState.NotEnoughResources
                    ? _resourceRewardChest.GetRequiredClanResources() - manager.GetCurrentResourceValue()
                    : 0;
            Main.Instance.GuiManager.ShowDialog<ChestContentInfoDialog>().InitClanResourceChest(_resourceRewardChest, _state, requiredPointsForNextChest);
        }

        public void Init(ClanResourceRewardChest resourceRewardChest, ClanResourceRewardChestState state)
        {
            _state = state;
            _resourceRewardChest = resourceRewardChest;
            _resourceValue.text = StringUtils.FormatInt(resourceRewardChest.GetRequiredClanResources());
            _chestIcon.sprite = resourceRewardChest.GetSprite();
            _chestIcon.preserveAspect = true;
            _chestIcon.SetNativeSize();
            
            // Chains mark unreached chests, and the EarnedHigherChest state desaturates the icon
            // and draws it at 0.6 alpha. Only the Earned state swaps the normal frame for the
            // selected one.
            _chains.SetActive(state == ClanResourceRewardChestState.NotEnoughResources);
            Desaturation.SetEnabled(_chestIcon.gameObject, state == ClanResourceRewardChestState.EarnedHigherChest);
            _normalFrame.gameObject.SetActive(state != ClanResourceRewardChestState.Earned);
            _selectedFrame.SetActive(state == ClanResourceRewardChestState.Earned);
            _chestIcon.color = new Color(1, 1, 1, state != ClanResourceRewardChestState.EarnedHigherChest ? 1 : TransparentAlpha);
            // The frame and the required-amount text share one alpha per state.
            _normalFrame.color = _resourceValue.color = new Color(1, 1, 1, GetFrameColorAlpha(state));
        }

        /// <summary>
        /// An unknown state logs an error and falls back to fully opaque.
        /// </summary>
        private static float GetFrameColorAlpha(ClanResourceRewardChestState state)
        {
            switch (state)
            {
                case ClanResourceRewardChestState.NotEnoughResources:
                    return HalfTransparentAlpha;
                case ClanResourceRewardChestState.Earned:
                    return 1;
                case ClanResourceRewardChestState.EarnedHigherChest:
                    return TransparentAlpha;
                default:
                    Logger.Error("GetFrameColorAlpha unknown ClanResourceRewardChestState");
                    return 1;
            }
        }
    }
}
