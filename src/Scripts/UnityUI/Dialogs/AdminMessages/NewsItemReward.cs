/*
 * Shows one reward cell, either as a sprite with a value label or, for gemstones, as a
 * GemstoneSmallView in its own parent. The gemstone view is created on first use and reused by
 * later InitForGemstone calls. Init hides the gemstone parent, so a cell reused for a sprite
 * reward shows only the image, and SetClaimState dims whichever form is shown.
 */
using Sh;
using Sh.ResourceLoading.Icons;
using Sh.Settings;
using Sh.Storage;
using Sh.UI;
using Sh.UnityUI.Dialogs.Components;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Scripts.UnityUI.Dialogs.AdminMessages
{
	public class NewsItemReward : MonoBehaviour
	{
		[SerializeField] private Text _valueLabel;
		[SerializeField] private Image _rewardImage;

		
		[SerializeField] private GemstoneSmallView _gemstonePrefab;
		[SerializeField] private Transform _gemstoneParent;

		private static readonly Color EnableTextColor = Color.white;
		private static readonly Color DisableTextColor = UIUtils.HexToColor("#FAEFD4FF");
		private static readonly Color EnableImageColor = Color.white;
		/// <summary>
		/// Claimed rewards are drawn at half alpha; DisabledAlpha gives the gemstone view the same
		/// 0.5.
		/// </summary>
		private static readonly Color DisableImageColor = new Color(1, 1, 1, 0.5f);
		private const float DisabledAlpha = 0.5f;

		private GemstoneSmallView _gemstoneView;

		
		
		
		public void Init(Sprite icon, string value)
		{
			ClearGemstoneView();
			_valueLabel.text = value;
			_rewardImage.sprite = icon;

			this._rewardImage.gameObject.SetActive(true);
		}

		public void SetClaimState(bool claimed)
		{
			_rewardImage.color = claimed ? DisableImageColor : EnableImageColor;
			_valueLabel.color = claimed ? DisableTextColor : EnableTextColor;

			if (_gemstoneView != null)
			{
				// AddComponent runs only when no CanvasGroup exists yet.
				var canvasGroup = _gemstoneView.GetComponent<CanvasGroup>();
				if (canvasGroup == null) canvasGroup = _gemstoneView.gameObject.AddComponent<CanvasGroup>();

				canvasGroup.alpha = claimed ? DisabledAlpha : 1f;
			}
		}

		
		
		/// <summary>
		/// With no prefab, it logs, hides the image and returns, leaving only the value label, and
		/// the gemstone parent keeps its previous visibility.
		/// </summary>
		public void InitForGemstone(GemstoneEntry entry, Gemstone gemstone, string value)
		{
			_valueLabel.text = value;
			
			if (_gemstonePrefab == null)
			{
				Logger.Error("NewsItemReward.InitForGemstone no gemstone prefab");
				_rewardImage.gameObject.SetActive(false);
				return;
			}

			if (_gemstoneView == null)
			{
				_gemstoneView = Instantiate(_gemstonePrefab, _gemstoneParent, false);
				UIUtils.SetAnchorsToFullRect(_gemstoneView.GetComponent<RectTransform>());
			}

			_rewardImage.gameObject.SetActive(false);
			_gemstoneView.Init(gemstone, () =>
			{
				// A tap builds a one-item candidate from the entry only to show its short info.
				var item = StoredItemFactory.CreateGemstoneCandidate(entry, 1);
				item.ShowShortInfo();
			});
			
			_gemstoneParent.gameObject.SetActive(true);
		}

		
		private void ClearGemstoneView()
		{
			_gemstoneParent.gameObject.SetActive(false);
		}
		
	}
}
