/*
 * Shows a child unit's portrait, its name and how far its childhood has progressed, and lets the
 * player rename it. Init stores the unit and its childhood component, which Update reads every
 * frame, so Init must run before the first Update. The portrait is a dummy clone of the unit,
 * drawn by the shared portraits camera into a temporary render texture. OnDestroy hands that
 * camera and texture back. Renaming is a small state machine: the field is read-only until the
 * edit button is clicked, and submitting filters and checks the name before it is sent.
 */
using Sh.Animations;
using Sh.ServerInteraction;
using Sh.UnityUI.ProgressBars;
using Sh.Units;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI
{
	public class ChildInfoDialog : BaseDialog
	{
		[SerializeField] private RawImage _animationImage;
		[SerializeField] private InputField _unitName;
		[SerializeField] private ValueProgressBar _childhoodProgress;
		[SerializeField] private Button _editButton;
		[SerializeField] private GameObject _palceholder;
		[SerializeField] private Text _childCaretPlacer;

		private Unit _unit;
		private ChildhoodComponent _childhood;
		private GameObject _animationClone;

		public void Init(Unit unit)
		{
			_unit = unit;
			_childhood = unit.GetChildhood();
			_unitName.text = unit.UnitName;

			// The clone and render texture made here must exist before OnDestroy runs, because
			// OnDestroy destroys the clone and releases the texture that the image holds.
			CreateAnimation();

			_editButton.gameObject.SetActive(Game.IsOurNormalLocation());
			_unitName.interactable = false;
			// Runs the same trimming as live edits, so spaces around the stored name are stripped
			// from the field and the caret placer from the start.
			OnUnitNameChanged();

			_childCaretPlacer.text = unit.UnitName;
			_childCaretPlacer.SetAllDirty();

			_palceholder.SetActive(Game.IsOurNormalLocation());
		}

		private void Update()
		{
			_childhoodProgress.SetProgress(_childhood.GetTotalDuration(), _childhood.GetCurrentDuration());
		}

		/// <summary>
		/// The image size of 512 x 512 matches the temporary texture allocated in
		/// ShowUnitAnimation, so the portrait is shown at one texel per unit.
		/// </summary>
		private void CreateAnimation()
		{
			_animationImage.texture = ShowUnitAnimation();
			_animationImage.rectTransform.sizeDelta = new Vector2(512, 512);
		}

		private void OnDestroy()
		{
			if (_unit != null)
			{
				_unit.VisualController.SetSelected(false);
			}

			if (_animationClone != null)
			{
				Destroy(_animationClone);
			}
			
			// If there is no portraits camera, the texture is not released here.
			Camera unitAnimationCamera = Main.Instance.SceneController.PortraitsCamera;
			if (unitAnimationCamera == null)
			{
				return;
			}

			unitAnimationCamera.targetTexture = null;
			unitAnimationCamera.enabled = false;
			RenderTexture.active = null;

			var rt = _animationImage.texture as RenderTexture;
			if (rt == null)
			{
				return;
			}

			RenderTexture.ReleaseTemporary(rt);
			RenderTexture.active = null;
			rt.Release();
		}

		/// <summary>
		/// The clone is moved to the Portraits layer so the portraits camera draws it, faces left,
		/// and is lowered by 0.6 so it sits in the frame. The camera is left enabled after the
		/// first manual Render, so it keeps drawing the animation into the texture every frame
		/// until OnDestroy disables it.
		/// </summary>
		private RenderTexture ShowUnitAnimation()
		{
			Camera unitAnimationCamera = Main.Instance.SceneController.PortraitsCamera;
			unitAnimationCamera.clearFlags = CameraClearFlags.SolidColor;

			Unit unitClone = UnitsManager.CloneDummy(_unit, true);
			_animationClone = unitClone.gameObject;
			unitClone.VisualController.RefreshSkin();
			_animationClone.layer = LayerMask.NameToLayer("Portraits");
			var skeletonAnimator = unitClone.SkeletonAnimation;
			skeletonAnimator.SetDirection(AnimationDirection.LEFT);
			skeletonAnimator.ForceUpdateAnimation();

			_animationClone.transform.localPosition += new Vector3(0f, -0.6f);

			var rt = RenderTexture.GetTemporary(512, 512);
			RenderTexture.active = rt;
			unitAnimationCamera.targetTexture = RenderTexture.active;
			unitAnimationCamera.Render();
			unitAnimationCamera.enabled = true;
			unitAnimationCamera.orthographicSize = 0.85f;

			return unitAnimationCamera.targetTexture;
		}

		public void OnEditButtonClick()
		{
			_palceholder.SetActive(false);
			_unitName.interactable = true;
			_unitName.caretPosition = 0;
			_unitName.selectionFocusPosition = 0; // this need for real focused InputField
			_unitName.ActivateInputField();

			// Focus is set through the EventSystem too, so keyboard input reaches the field even
			// when something else was selected.
			if (EventSystem.current.currentSelectedGameObject != _unitName.gameObject)
			{
				EventSystem.current.SetSelectedGameObject(_unitName.gameObject, null);
			}
		}

		public void OnUnitNameSubmitted()
		{
			// The submit event can arrive while the dialog is being torn down, so a field that is
			// inactive ends the method without changing anything.
			if (!_unitName.isActiveAndEnabled)
			{
				Logger.Warning("ChildInfoDialog.OnUnitNameSubmitted unitName is null or not active. Probably dialog is under deconstruction");
				return;
			}

			// The text is trimmed and has bad words replaced before anything else. The filtered
			// text is written back so the player sees what will be stored.
			string newName  =BadWordsFilter.ReplaceBadWords( _unitName.text.Trim());
			_unitName.text = newName;
			_childCaretPlacer.text = _unitName.text;
			_childCaretPlacer.SetAllDirty();
			_palceholder.SetActive(true);

			// An unchanged name sends nothing to the server.
			if (newName == _unit.UnitName)
			{
				return;
			}

			newName = newName.Trim(' ');
			// If the name is shorter than UnitNameMinCharactersCount, a localized message appears
			// and the field goes back to the current name, so nothing is stored.
			if (newName.Length < GameSettings.UnitNameMinCharactersCount)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.UnitName.CharactersLimit", GameSettings.UnitNameMinCharactersCount));
				_unitName.text = _unit.UnitName;
				return;
			}

			// The local name is set at once, before the server command, so the change shows
			// without waiting for a reply.
			_unit.UnitName = _unitName.text;
			UnitNameCommand.Send(_unit.Id, newName);
		}

		/// <summary>
		/// Runs on every edit and also from Init. It strips spaces at both ends of the field and
		/// copies the text to the caret placer text, whose layout is then marked dirty.
		/// </summary>
		public void OnUnitNameChanged()
		{
			string unitNewName = _unitName.text;
			unitNewName = unitNewName.Trim(' ');
			_unitName.text = unitNewName;
			_childCaretPlacer.text = unitNewName;
			_childCaretPlacer.SetAllDirty();
		}
	}
}
