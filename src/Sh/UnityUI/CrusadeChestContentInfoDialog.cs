/*
 * Shows the contents of a crusade chest and lets the player confirm collecting it. Init fills the
 * chest view with the guaranteed and possible rewards and stores whether either list has entries.
 * That flag then chooses every text and what is visible, here and later in the confirmation
 * prompt. A coroutine finishes the scroll layout one frame later. TakeReward asks for a yes/no
 * answer, and only yes collects rewards on the active crusade.
 */
using System.Collections;
using Sh.Rewards;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class CrusadeChestContentInfoDialog : BaseDialog
	{
		[SerializeField]
		private ChestContentCrusade _chestContent;

		[SerializeField]
		private GameObject _scrollLineHolder;

		[SerializeField]
		private GameObject _noRewardsObject;

		[SerializeField]
		private GameObject _scrollContent;

		[SerializeField]
		private Text _bottomDescText;

		[SerializeField]
		private Text _takeButtonText;
        
		private bool _hasRewards;

		public void Init(RewardsInfoData chestRewards)
		{
			_chestContent.Init(chestRewards.definitelyRewards, chestRewards.probablyRewards);
			_chestContent.SetChestNameAndIcon(Main.Instance.ResourcesManager.Icons.Get("chestGradeOctopus"), Localization.Get("LID.Crusade.ChestInfo.Name"));
			
			// True when at least one of the two lists is non-empty. TakeReward reads this field
			// again, so Init must run before the take button is used.
			_hasRewards = chestRewards.definitelyRewards.Count > 0 || chestRewards.probablyRewards.Count > 0;
			_bottomDescText.text = Localization.Get(_hasRewards ? "LID.Crusade.ChestInfo.TakeReward.Desc" : "LID.Crusade.ChestInfo.TakeReward.Desc.Nothing");
			_noRewardsObject.SetActive(!_hasRewards);
			_scrollContent.SetActive(_hasRewards);

			_takeButtonText.text = Localization.Get(_hasRewards ? "LID.Crusade.ChestInfo.ClaimRewards" : "LID.Crusade.ChestInfo.ReturnWithNoRewards");
			
			StartCoroutine(UpdateContent(_hasRewards));
		}

		private IEnumerator UpdateContent(bool hasRewards)
		{
			// Waits until the end of the frame so HasScroll is queried after the content set up in
			// Init has been through a frame.
			yield return new WaitForEndOfFrame();
			var hasScroll = _chestContent.HasScroll();
			_scrollLineHolder.SetActive(hasScroll);
			if (hasScroll)
			{
				var rectTransform = (RectTransform) _scrollContent.transform;
				// Top-stretch anchors, a top pivot and a zero position pin the content to the top
				// edge of its parent when scrolling is possible.
				rectTransform.anchorMin = new Vector2(0f, 1f);
				rectTransform.anchorMax = new Vector2(1f, 1f);
				rectTransform.pivot = new Vector2(.5f, 1f);
				rectTransform.anchoredPosition = Vector2.zero;
			}
			_scrollContent.SetActive(hasRewards);
		}

		public void TakeReward()
		{
            var dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
            dialog.InitYesNoDialog(Localization.Get("LID.Crusade.ChestInfo.TakeReward.Ttitle"),
                Localization.Get(_hasRewards ? "LID.Crusade.ChestInfo.TakeReward.Desc" : "LID.Crusade.ChestInfo.TakeReward.Desc.Nothing"),
                Localization.Get(_hasRewards ? "LID.Crusade.ChestInfo.TakeReward.Take" : "LID.Crusade.ChestInfo.ReturnWithNoRewards"),
                Localization.Get("LID.Crusade.ChestInfo.TakeReward.Cancel")
            );
            dialog.OnYesNo += y =>
            {
                // A "no" answer does nothing and leaves this info dialog open.
                if (!y)
                {
                    return;
                }
				
				TakeRewardAndGoHome();
            };
        }
		
		private void TakeRewardAndGoHome() {Main.Instance.Session.CrusadeManager.Active.CollectRewards(); }
		
		
	}
}
