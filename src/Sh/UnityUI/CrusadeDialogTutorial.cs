/*
 * Runs a four-step overlay tutorial on top of the crusade dialog. Start builds an ordered list of
 * step actions and shows the first one, and each OnClick moves to the next. Before a step's own
 * action runs, the overlay recolours the NPC mask buttons, unparents the previous step's clones
 * and makes sure the NPC portrait copy exists. Each step then sets localized tooltip text and
 * copies the highlighted UI elements into the overlay at their on-screen positions. Once the index
 * passes the end, the tutorial marks itself finished and deactivates its object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Dialogs.Tourney;
using Sh.UnityUI.Dialogs.Crusade.Pages;
using UnityEngine.UI.Extensions;

namespace Sh.UnityUI
{
	public class CrusadeDialogTutorial : MonoBehaviour
	{
		[SerializeField]
		private RectTransform _elementsContainer;
		[SerializeField]
		private Text _tooltipText;
		[SerializeField]
		private Animator _tooltipAnimation;
		[SerializeField]
		private RectTransform _tooltipBack;
		[SerializeField]
		private RectTransform _npcMask;
		[SerializeField]
		private Image[] _npcMaskButton;
		/// <summary>
		/// Applied to every NPC mask button at the start of each step; ShowShop switches them back
		/// to white, so only the third step shows them undimmed.
		/// </summary>
		readonly Color _desaturatedButtonColor = UIUtils.RgbaToColor(79, 79, 79, 255);
		readonly Color _activeButtonColor = Color.white;
		[Header("ClonedElements")]
		[SerializeField]
		private Image _npcImage;
		[SerializeField]
		private Image _shopButtonIcon;
		[SerializeField]
		private Image _seasonButtonIcon;
		[SerializeField]
		private RectTransform _resourcesTransform;
		/// <summary>
		/// Assigned through OnDefaultPageShown; ShowStartButton clones it, so it has to be set
		/// before the fourth step runs.
		/// </summary>
		private GameObject _startButton;
		/// <summary>
		/// Index into _steps; it starts at 0 and only OnClick increases it.
		/// </summary>
		private int _currentStep;
		private List<Action> _steps;
		private Image _npcClone;
		bool _isFinished;

		public void StartTutorial() 
		{
			gameObject.SetActive(true);
		}

		public bool IsFinished()
		{
			return _isFinished;
		}

		public void OnDefaultPageShown(CrusadePageDefault pageDefault)
		{
			_startButton = pageDefault.GetStartButton();
		}

		public void NpcIconLoaded()
		{
			// The Unity-overloaded `this != null` rejects a destroyed component, and _steps exists
			// only after Begin, so an icon load that arrives before Start is ignored.
			if (this != null && gameObject.activeInHierarchy && _steps != null && _steps.Count > 0)
			{
				CreateNpcIcon();
			}
		}

		void FinishTutorial()
		{
			_isFinished = true;
			gameObject.SetActive(false);
		}

		protected void Start()
		{
			Begin();
		}

		void Begin()
		{
			_tooltipBack.gameObject.SetActive(true);
			// Order matters: OnClick walks this list by index, and PerformStep finishes the
			// tutorial as soon as the index runs past the last entry.
			_steps = new List<Action>()
			{
				ShowInitialHint,
				ShowLeaders,
				ShowShop,
				ShowStartButton
			};

			PerformStep();
		}

		void ShowInitialHint()
		{
			ShowTooltip("LID.Crusade.Tutorial.Step1");
		}

		void ShowLeaders()
		{
			ShowTooltip("LID.Crusade.Tutorial.Step2");
			CloneItem(_seasonButtonIcon.gameObject);
		}

		void ShowShop()
		{
			ShowTooltip("LID.Crusade.Tutorial.Step3");
			CloneItem(_shopButtonIcon.gameObject);
			CloneItem(_resourcesTransform.gameObject);
			SetNpcMaskButtonColor(false);
		}

		void SetNpcMaskButtonColor(bool desaturated)
		{
			foreach (var button in _npcMaskButton)
			{
				button.color = desaturated ? _desaturatedButtonColor : _activeButtonColor;
			}
		}

		void ShowStartButton()
		{
			ShowTooltip("LID.Crusade.Tutorial.Step4");
			CloneItem(_startButton);
		}

		/// <summary>
		/// Gives the copy centred anchors and the source's rect size, parents it without keeping
		/// world position, then moves it to the source's world position so it sits exactly over the
		/// original.
		/// </summary>
		void CloneItem(GameObject item)
		{
			var clone = Instantiate(item);
			var cloneRectTransform = (RectTransform)clone.transform;
			cloneRectTransform.anchorMin = new Vector2(0.5f, 0.5f);
			cloneRectTransform.anchorMax = new Vector2(0.5f, 0.5f);
			cloneRectTransform.sizeDelta = ((RectTransform)item.transform).rect.size;
			clone.transform.SetParent(_elementsContainer, false);
			clone.transform.position = item.transform.position;
		}

		void ShowTooltip(string value)
		{
			_tooltipText.text = Localization.Get(value);
		}

		void CreateNpcIcon()
		{
			// Runs only once the sprite has loaded, and only while no clone exists, so repeated
			// calls from steps and NpcIconLoaded produce a single copy. SetAsFirstSibling puts it
			// behind the mask's other children.
			if (_npcImage.sprite != null && _npcClone == null)
			{
				// Clone icon
				_npcClone = Instantiate(_npcImage);
				_npcMask.gameObject.SetActive(true);
				_npcClone.transform.SetParent(_npcMask, false);
				_npcClone.transform.position = _npcImage.transform.position;
				_npcClone.transform.SetAsFirstSibling();
				_npcClone.material = null;
			}
		}

		void PerformStep()
		{
			// Example: with four steps, the fourth click raises _currentStep to 4, so the tutorial
			// finishes instead of indexing the list.
			if (_currentStep < 0 || _currentStep >= _steps.Count)
			{
				FinishTutorial();
				return;
			}

			ShowStep(_steps[_currentStep]);
		}

		void ShowStep(Action stepCallback)
		{
			SetNpcMaskButtonColor(true);
			// Unparents every clone from the container so the new step starts with an empty
			// overlay.
			ClearPrevious();
			CreateNpcIcon();
			stepCallback();
		}

		void ClearPrevious()
		{
			_elementsContainer.DetachChildren();
		}

		public void OnClick()
		{
			_currentStep++;
			PerformStep();
			// Rebind resets the animator state so that Play restarts the tooltip animation from
			// its start on each click.
			_tooltipAnimation.Rebind();
			_tooltipAnimation.StopPlayback();
			_tooltipAnimation.Play("TutorialPortalAnimation");
		}
	}
}
