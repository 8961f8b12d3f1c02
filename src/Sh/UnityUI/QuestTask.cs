/*
 * Drives one row of the quest list: its text, background sprite and colours, an optional quest
 * icon and glow effect, and the coroutines that animate a finished quest. Init must run first,
 * because QuestInfo supplies the name, text and icon. SetPrizeClaimState and SwitchSelected then
 * pick the sprite and colours. PlayNextQuestTaskAnimation shrinks the row, then either re-expands
 * it as a new chapter quest and flashes its text twice, or fades and collapses it.
 */
namespace Sh.UnityUI
{
	using System;
	using System.Collections;
	using Sh.Quests;
	using UnityEngine;
	using UnityEngine.UI;

	public class QuestTask : MonoBehaviour
	{
		public IQuestInfo QuestInfo { get; private set; }

		[SerializeField, Header("Colors")]
		private Palette.Text _colorActiveText;
		[SerializeField]
		private Palette.Text _colorInactiveText;

		[SerializeField, Header("Sprites")]
		private Sprite _activeSprite;
		[SerializeField]
		private Sprite _inactiveSprite;
		[SerializeField]
		private Sprite _completedSprite;

		[SerializeField, Header("Background parts")]
		private Image _back;

		[SerializeField, Header("Other")]
		private RectTransform _background;
		[SerializeField]
		private Image _iconTaskComplete;
		[SerializeField]
		private GameObject _iconTaskParent;
		[SerializeField]
		private Text _descriptionLabel;
		[SerializeField]
		private Image _questIcon;
		[SerializeField]
		private Palette.Text _glowColor;
		[SerializeField]
		private SpriteStorage _spriteStorage;
		[SerializeField]
		private GameObject _glowEffectPrefab;
		[SerializeField]
		private Outline _textOutline;

		/// <summary>
		/// Background widths: a collected quest uses ShortSize; every other state, and the
		/// re-expanded row, uses LongSize.
		/// </summary>
		private const int ShortSize = 200;
		private const int LongSize = 650;

		/// <summary>
		/// Width change per second during a resize; going from 200 to 650 takes 450 / 1500 = 0.3 s.
		/// </summary>
		private const float AnimationSpeed = 1500f;

		private RewardCollectState _rewardCollectState;

		private Action<IQuestInfo> _onClickAction;

		private GameObject _glowEffect;

		public void Init(IQuestInfo questInfo, Action<IQuestInfo> onClickAction, RewardCollectState state)
		{
			this.QuestInfo = questInfo;
			this.name = string.Format("QuestTask{0}", this.QuestInfo.GetQuest().Id);
			this._onClickAction = onClickAction;
			this._descriptionLabel.text = Localization.Get(this.QuestInfo.GetQuest().Task.Description);
			this.SetPrizeClaimState(state);

			this._background.sizeDelta = new Vector2(state != RewardCollectState.Collected ? LongSize : ShortSize, this._background.sizeDelta.y);

			// The glow effect is created only when the flag is both present and true, and it is
			// parented to this row.
			if (this.QuestInfo.GetQuest().HasShowGlowEffect && this.QuestInfo.GetQuest().ShowGlowEffect)
			{
				this._glowEffect = Instantiate(this._glowEffectPrefab);
				this._glowEffect.transform.SetParent(this.transform);
			}
		}

		public IEnumerator PlayNextQuestTaskAnimation()
		{
			yield return this.SetShort();
			// A chapter quest that is not last in its owner list is re-expanded as a new quest;
			// the last one, and any non-chapter quest, fades and collapses instead.
			if (this.QuestInfo is ChapterQuestInfo && this.QuestInfo.GetIndexInOwnerQuestList() != this.QuestInfo.GetOwnerQuestList().Count - 1)
			{
				yield return new WaitForSeconds(0.2f);
				this.SetPrizeClaimState(RewardCollectState.InProgress);
				yield return this.SetLong();
				if (this._descriptionLabel != null)
				{
					this._descriptionLabel.text = Localization.Get("LID.Quest.New");
				}
				else
				{
					// The label was destroyed while the row expanded, and the glow reads it, so
					// the glow is skipped.
					yield break;
				}
				yield return this.GlowAnimation();
				yield return this.GlowAnimation();
			}
			else
			{
				this.SetPrizeClaimState(RewardCollectState.InProgress);
				yield return this.FadeAnimation();
			}
		}

		private IEnumerator SetLong()
		{
			// Unity's overloaded null test ends the loop if the background is destroyed
			// mid-animation; the other coroutines use the same checks.
			while (this._background != null && this._background.sizeDelta.x < LongSize)
			{
				float width = Mathf.Min(LongSize, this._background.sizeDelta.x + Time.deltaTime * AnimationSpeed);
				this._background.sizeDelta = new Vector2(width, this._background.sizeDelta.y);
				yield return null;
			}
			if (this._descriptionLabel != null)
			{
				this._descriptionLabel.gameObject.SetActive(true);
			}
		}

		private IEnumerator SetShort()
		{
			this._iconTaskParent.SetActive(false);
			if (this._descriptionLabel == null)
			{
				yield break;
			}
			this._descriptionLabel.gameObject.SetActive(false);
			while (this._background != null && this._background.sizeDelta.x > ShortSize)
			{
				float width = Mathf.Max(ShortSize, this._background.sizeDelta.x - Time.deltaTime * AnimationSpeed);
				this._background.sizeDelta = new Vector2(width, this._background.sizeDelta.y);
				yield return null;
			}
		}

		private IEnumerator GlowAnimation()
		{
			// One call lasts about 0.6 s: a 0.075 s wait, a 0.15 s fade to the glow colour, a 0.15
			// s hold, a 0.15 s fade back and a 0.075 s wait.
			var colorDefault = this._descriptionLabel.color;
			var colorGlow = Palette.GetColor(this._glowColor);
			yield return new WaitForSeconds(0.075f);
			float currentDuration = 0.15f;
			while (this._descriptionLabel != null
			       && currentDuration >= 0f)
			{
				var t = 1f - (currentDuration / 0.15f);
				this._descriptionLabel.color = Color.Lerp(colorDefault, colorGlow, t);
				currentDuration -= Time.deltaTime;
				yield return null;
			}
			yield return new WaitForSeconds(0.15f);
			currentDuration = 0.15f;
			while (this._descriptionLabel != null
			       && currentDuration >= 0f)
			{
				var t = currentDuration / 0.15f;
				this._descriptionLabel.color = Color.Lerp(colorDefault, colorGlow, t);
				currentDuration -= Time.deltaTime;
				yield return null;
			}
			yield return new WaitForSeconds(0.075f);
		}

		private IEnumerator FadeAnimation()
		{
			if (this._background == null)
			{
				yield break;
			}
			var canvasGroup = this.GetComponent<CanvasGroup>();
			float currentDuration = 0.25f;
			while (canvasGroup != null
			       && this._background != null
			       && currentDuration >= 0f)
			{
				var t = 1f - (currentDuration / 0.25f);
				// Each frame lerps from the current width, not the starting one, so the shrink
				// speeds up. Alpha follows sqrt(1 - t), so t = 0.75 gives 0.5.
				this._background.sizeDelta = new Vector2(Mathf.Lerp(this._background.sizeDelta.x, 0, t), this._background.sizeDelta.y);
				canvasGroup.alpha = Mathf.Sqrt(1f - t);
				currentDuration -= Time.deltaTime;
				yield return null;
			}
			yield return new WaitForSeconds(0.25f);
			if (this._background == null)
			{
				yield break;
			}
			var rect = this.GetComponent<RectTransform>();
			var layoutElement = this.GetComponent<LayoutElement>();
			currentDuration = 0.25f;
			while (rect != null
			       && layoutElement != null
			       && currentDuration >= 0f)
			{
				var t = 1f - (currentDuration / 0.25f);
				rect.sizeDelta = new Vector2(rect.sizeDelta.x, Mathf.Lerp(rect.sizeDelta.y, 0, t));
				// Keeping the layout element's preferred height equal to the rect height lets the
				// parent layout close the gap as the row collapses.
				layoutElement.preferredHeight = rect.sizeDelta.y;
				currentDuration -= Time.deltaTime;
				yield return null;
			}
		}

		private enum State
		{
			Selected,
			Default,
			Completed,
		}

		private void SwitchVisualState(State state)
		{
			switch (state)
			{
				case State.Selected:
					this._back.sprite = this._activeSprite;
				    this._textOutline.enabled = false;
					break;
				case State.Default:
					this._back.sprite = this._inactiveSprite;
				    this._textOutline.enabled = true;
					break;
				case State.Completed:
					this._back.sprite = this._completedSprite;
				    this._textOutline.enabled = false;
					break;
			}

		    // Default uses the inactive text colour; Selected and Completed share the active
		    // colour, which is applied to both the check icon and the label.
		    var color = Palette.GetColor(state == State.Default ? this._colorInactiveText : this._colorActiveText);
		    this._iconTaskComplete.color = color;
			this._descriptionLabel.color = color;
		}

		public void SetPrizeClaimState(RewardCollectState state)
		{
			// In that case the state is not stored either, so _rewardCollectState keeps its
			// previous value.
			if (this._iconTaskComplete == null)
			{
				return;
			}

			this._rewardCollectState = state;
		    this._iconTaskParent.SetActive(this._rewardCollectState != RewardCollectState.InProgress);
		    // The quest icon is shown for a non-empty icon name in any state except Available;
		    // this method never hides it again.
		    if (!string.IsNullOrEmpty(this.QuestInfo.GetQuest().Icon) && this._rewardCollectState != RewardCollectState.Available)
		    {
		        this._questIcon.gameObject.SetActive(true);
		        this._questIcon.sprite = this._spriteStorage.GetSprite(this.QuestInfo.GetQuest().Icon);
		    }

		    // Any state other than the enum's zero value switches to the completed sprite. The
		    // zero value leaves the current look, which SwitchSelected sets.
		    if (this._rewardCollectState != default(RewardCollectState))
			{
				this.SwitchVisualState(State.Completed);
			}
		}

		public void SwitchSelected(bool check)
		{
			this.SwitchVisualState(check ? State.Selected : State.Default);
		}

		public void OnClick()
		{
			if (this._onClickAction != null)
			{
				this._onClickAction(this.QuestInfo);
			}
		}
	}
}
