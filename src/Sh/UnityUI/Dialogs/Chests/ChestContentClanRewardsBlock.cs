/*
 * Shows a clan chest's status as a text chosen from the chest state, plus a bottom hint that is
 * hidden once a higher chest has been earned. Hide turns off the whole block.
 */
using Sh.Clans.ClanResource;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;
using Text = UnityEngine.UI.Text;

namespace Sh.UnityUI.Dialogs.Chests
{
	public class ChestContentClanRewardsBlock : MonoBehaviour
	{
		[SerializeField] private GameObject _mainObject;
		[SerializeField] private GameObject _bottomHint;
		[SerializeField] private Text _topText;
		
		public void Show(ClanResourceRewardChestState chestState, int insufficientResources)
		{
			_bottomHint.SetActive(chestState != ClanResourceRewardChestState.EarnedHigherChest);
			_topText.text = GetText(chestState, insufficientResources);
			
			_mainObject.SetActive(true);
		}

		/// <summary>
		/// The missing amount appears only for NotEnoughResources. An unknown state logs an error
		/// and leaves the text empty.
		/// </summary>
		private static string GetText(ClanResourceRewardChestState chestState, int insufficientResources)
		{
			switch (chestState)
			{
				case ClanResourceRewardChestState.NotEnoughResources:
					return Localization.Get("LID.ClanWar.Chest.NotEnough$1", StringUtils.FormatInt(insufficientResources));
				
				case ClanResourceRewardChestState.Earned:
					return Localization.Get("LID.ClanWar.Chest.Enough");
				
				case ClanResourceRewardChestState.EarnedHigherChest:
					return Localization.Get("LID.ClanWar.Chest.EnoughForNext");
				
				default:
					Logger.Error("ChestContentClanRewardsBlock.Show wrong state");
					return string.Empty;
			}
		}
		
		public void Hide()
		{
			_mainObject.SetActive(false);
		}
	}
}
