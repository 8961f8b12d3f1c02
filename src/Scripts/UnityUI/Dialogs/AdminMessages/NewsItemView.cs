/*
 * One row of the news list. It shows the header, a reward marker while rewards are unclaimed, and
 * a time label, and reports clicks through the Init callback. Its look follows a priority of
 * Selected over New (unread) over Default, recomputed on Init, SetSelected and Refresh. Messages
 * that can expire and are not NEWS-category NewsState get a countdown written by Update; others
 * show their reception date.
 */
using System;
using Sh;
using Sh.News;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.UnityUI.Dialogs.AdminMessages
{
	public class NewsItemView : MonoBehaviour
	{
		[Serializable]
		private struct NewsTextColor
		{
			[SerializeField]
			private Palette.Text _text;
			[SerializeField]
			private Palette.Text _timer;

			public Color Text => Palette.GetColor(_text);
			public Color Timer => Palette.GetColor(_timer);
		}
		
		[SerializeField] private Text _text;
		[SerializeField] private Text _leftTime;
		[SerializeField] private Image _reward;
		[SerializeField] private GameObject _newBack;
		[SerializeField] private GameObject _selectedBack;
		[SerializeField] private GameObject _new;

		[SerializeField] private NewsTextColor _defaultColor;
		[SerializeField] private NewsTextColor _selectedColor;
		[SerializeField] private NewsTextColor _newColor;

		private INewsMessage _state;
		private Action<INewsMessage> _onSelectAction;
		private bool _selected;

		/// <summary>
		/// -1 makes the first Update write the label, unless the message reports -1 seconds left.
		/// </summary>
		private int _timeLeftSec = -1;
		
		private VisualState _visualState;
		private enum VisualState
		{
			Default,
			New,
			Selected
		}

		public void Init(INewsMessage state, Action<INewsMessage> onSelectAction)
		{
			_state = state;
			_onSelectAction = onSelectAction;
			_text.text = state.LocalizedHeader;
			_reward.gameObject.SetActive(state.Rewards.Count > 0 && state.RewardWasClaimed == false);
			RefreshTimLeft();
		}

		private void SetNewState(bool newState)
		{
			_newBack.SetActive(newState);
			_new.SetActive(newState);
			_leftTime.gameObject.SetActive(!newState);
		}

		/// <summary>
		/// SetNewState hides the time label for unread rows, but the lines below reset it from
		/// _visualState, so a selected unread row still shows its time.
		/// </summary>
		private void RefreshTimLeft()
		{
			SetNewState(_state.WasRead == false);
			
			if (IsRealNews)
			{
				_leftTime.text = DateUtils.GetDate(_state.ReceptionTime);
			}
			else if (_state.CanExpireByTime == false)
			{
				_leftTime.text = DateUtils.GetDate(_state.ReceptionTime);
			}

			_visualState = _selected ? VisualState.Selected :
				(_state.WasRead ? VisualState.Default : VisualState.New);

			var isNew = _visualState == VisualState.New; 
			_leftTime.gameObject.SetActive(isNew == false);
			_new.SetActive(isNew);
			UpdateFonts();
		}

		/// <summary>
		/// Only a NewsState whose own category is NEWS counts; other messages go through the expiry
		/// check.
		/// </summary>
		private bool IsRealNews => _state is NewsState && (_state as NewsState).GetCategory() == AdminMessage.Types.Category.NEWS;

		public void SetSelected(bool value)
		{
			_selectedBack.SetActive(value);
			_selected = value;
			RefreshTimLeft();
		}

		protected void Update()
		{
			if (IsRealNews)
			{
				return;
			}

			if (_state.CanExpireByTime == false)
			{
				return;
			}

			var timeLeft = _state.GetLeftTimeToExpire();
			// The label is rebuilt only when the whole-second value changes, not every frame.
			if (timeLeft != _timeLeftSec)
			{
				_timeLeftSec = timeLeft;
				_leftTime.text = Localization.Get("LID.NewsDialog.Disappear") + DateUtils.FormatSeconds(_timeLeftSec);
			}
		}

		public void OnClick()
		{
			if (_onSelectAction != null)
			{
				_onSelectAction(_state);
			}
		}

		public INewsMessage GetState()
		{
			return _state;
		}

		public void Refresh()
		{
			_reward.gameObject.SetActive(_state.Rewards.Count > 0 && _state.RewardWasClaimed == false);
			RefreshTimLeft();
		}

		private void UpdateFonts()
		{
			switch (_visualState)
			{
				case VisualState.Default:
					_text.color = _defaultColor.Text;
					_leftTime.color = _defaultColor.Timer;
					break;
				case VisualState.New:
					_leftTime.color = _newColor.Timer;
					break;
				case VisualState.Selected:
					_text.color = _selectedColor.Text;
					_leftTime.color = _selectedColor.Timer;
					break;
			}
		}
	}
}
