using System;
using System.Collections.Generic;
using Sh.Quests;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Components;
using UnityEngine;
using UnityEngine.UI;

namespace Sh
{
	/// <summary>
	/// One reward tile: its builder fills it from the rewards it shows; it can be marked as received
	/// or faded, and a click goes to the handler its screen gives.
	/// </summary>
	public abstract class BaseRewardSlot : MonoBehaviour
	{
		private const float SemiTransparentAlpha = 0.5f;

		[SerializeField] private CanvasGroup _canvasGroup;
		[SerializeField] private GameObject _receivedMark;
		[SerializeField] private Button _button;
		[SerializeField] private Image _icon;
		[SerializeField] private Text _count;

		private IRewardSlotBuilder _builder;

		public SlotVisualOptions Options { get; private set; }

		/// <summary>
		/// Whether a click may offer to share the reward; screens that only show a reward turn it off.
		/// </summary>
		public bool CanBeShared { get; set; } = true;

		public event Action<BaseRewardSlot> CustomClickHandler;

		protected virtual void Awake()
		{
			if (_button != null)
			{
				_button.onClick.AddListener(OnClick);
			}
		}

		public IRewardSlotBuilder GetBuilder()
		{
			return _builder;
		}

		public void SetBuilder(IRewardSlotBuilder builder)
		{
			_builder = builder;
			builder.Build(this);
		}

		public IList<Reward> GetAllRewards()
		{
			return _builder == null ? new List<Reward>() : _builder.GetAllRewards();
		}

		/// <summary>
		/// A null sprite keeps the prefab's own icon.
		/// </summary>
		public void SetIcon(Sprite sprite)
		{
			if (_icon != null && sprite != null)
			{
				_icon.sprite = sprite;
			}
		}

		/// <summary>
		/// An empty text hides the counter.
		/// </summary>
		public void SetCount(string count)
		{
			if (_count != null)
			{
				_count.text = count;
				_count.gameObject.SetActive(!string.IsNullOrEmpty(count));
			}
		}

		public void SetOptions(SlotVisualOptions options)
		{
			Options = options;
		}

		public void SetReceived(bool received)
		{
			if (_receivedMark != null)
			{
				_receivedMark.SetActive(received);
			}
		}

		public void SetSemiTransparent()
		{
			SetAnimationAlpha(SemiTransparentAlpha);
		}

		public void SetAnimationAlpha(float alpha)
		{
			if (_canvasGroup != null)
			{
				_canvasGroup.alpha = alpha;
			}
		}

		/// <summary>
		/// A quest's reward shows as received once collected.
		/// </summary>
		public void InitQuestState(RewardCollectState state)
		{
			SetReceived(state == RewardCollectState.Collected);
		}

		/// <summary>
		/// Replaces every click handler with this one (null leaves the tile without one).
		/// </summary>
		public void SetUniqueClickHandler(Action<BaseRewardSlot> handler)
		{
			CustomClickHandler = handler;
		}

		protected virtual void OnClick()
		{
			if (CustomClickHandler != null)
			{
				CustomClickHandler(this);
			}
		}
	}
}
