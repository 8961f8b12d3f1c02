/*
 * Shows one squad unit, or an empty place, as a draggable slot. Init stores the position, the
 * unit, the reserve and enemy flags and a callback set, then builds either the unit view or the
 * empty view. Click, drag start, drag end and failed drop are passed to the callbacks with this
 * slot as the argument, so the owning screen decides what each one does. The animator calls let
 * the owner mark slots as possible targets or as the chosen one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Sh.Crusade;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.ProgressBars;
using Sh.Units;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class CrusadeManagementSquadUnitSlot : CrusadeManagementSlotBase
	{
		[SerializeField]
		private GameObject _classContainer;
		[SerializeField]
		private Image _classImage;
		[SerializeField]
		private RectTransform _portraitContainer;
		[SerializeField]
		private RawImage _photo;
		[SerializeField]
		private Image _back;
		[SerializeField]
		private Image _placeholderImage;
		[SerializeField]
		private BaseProgressBar _health;
		[SerializeField]
		private Animator _animator;

		private static readonly Color _defaultColor = UIUtils.HexToColor("82D297");
		private static readonly Color _mercColor = UIUtils.HexToColor("475C72");
		private static readonly Color _enemyColor = UIUtils.HexToColor("ECA889");
		/// <summary>
		/// Init replaces this placeholder set of four null handlers.
		/// </summary>
		private CrusadeManagementSlotCallbacks<CrusadeManagementSquadUnitSlot> _callbacks = 
			new CrusadeManagementSlotCallbacks<CrusadeManagementSquadUnitSlot>(null, null, null, null);

		/// <summary>
		/// Position key of the unit in the active squad or in the reserve, depending on
		/// IsSubstitution. It is kept even when the slot is empty.
		/// </summary>
		public int Index 
		{ get; private set; }
		public bool IsSubstitution
		{ get; private set; }
		public CrusadeUnitWrapper Unit
		{ get; private set; }
		public bool IsEnemy 
		{ get; set; }

		/// <summary>
		/// Both view builders set every visual element, so calling Init again on a live slot, as
		/// swaps do, fully redraws it for the new unit or for an empty place.
		/// </summary>
		public void Init(int index, CrusadeUnitWrapper unit, bool substitution, bool isEnemy, CrusadeManagementSlotCallbacks<CrusadeManagementSquadUnitSlot> callbacks)
		{
			this.Index = index;
			this.Unit = unit;
			this.IsSubstitution = substitution;
			this.IsEnemy = isEnemy;
			this._callbacks = callbacks;
			if (this.Unit == null)
				this.InitEmptyView();
			else
				this.InitUnitView();
		}

		private void InitUnitView()
		{
			// Mercenaries take their battle class from the mob settings of their source id, and
			// other units from their unit entry. None hides the class icon.
			var battleClass = this.Unit.IsMercenary ?
			                         DataHelper.GetMobSettings(this.Unit.Unit.SourceId).BattleClass :
			                         UnitEntryHelper.GetBattleClass(this.Unit.Unit);
			if (battleClass == BattleClassType.None)
			{
				this._classContainer.SetActive(false);
			}
			else
			{
				var battleClassSettings = DataHelper.GetBattleClass(battleClass);
				this._classImage.sprite = Main.Instance.SpriteStorages.BattleClasses.GetSprite(battleClassSettings.Icon);
				this._classContainer.SetActive(true);
			}

			this._placeholderImage.gameObject.SetActive(false);
			// The full UV rect is restored before UnitPhotoComponent.Apply, and zero offsets make
			// the photo's rect match its anchors.
			this._photo.uvRect = new Rect(0, 0, 1, 1);
			UnitPhotoComponent.Apply(this._photo, this.Unit.Unit, UnitPhotoSettings.Default);
			this._photo.rectTransform.offsetMin = this._photo.rectTransform.offsetMax = Vector2.zero;
			this._photo.gameObject.SetActive(true);
			
			// The enemy colour wins over the mercenary colour, which wins over the default. The
			// empty view always uses the default.
			this._back.GetComponent<Image>().color = this.IsEnemy ? _enemyColor : this.Unit.IsMercenary ? _mercColor : _defaultColor;

			// Desaturation follows the unit's state, so a reused slot never keeps a previous grey.
			Desaturation.SetDesaturated(this._photo.transform.parent.gameObject, this.Unit.IsDead);

			this._health.gameObject.SetActive(true);
			// The bar gets the maximum health first and the current health second.
			this._health.SetProgress(this.Unit.MaxHealth, this.Unit.Health);
		}

		private void InitEmptyView()
		{
			this._classContainer.SetActive(false);
			this._placeholderImage.gameObject.SetActive(true);
			this._back.GetComponent<Image>().color = _defaultColor;
			this._photo.gameObject.SetActive(false);
			// Clears any grey left over from a dead unit that this slot showed before.
			Desaturation.SetDesaturated(this._photo.transform.parent.gameObject, false);
			this._health.gameObject.SetActive(false);
		}

		/// <summary>
		/// The drag end is reported first. The failure test reads _dragging before base.DragDone
		/// runs, so it uses the state of the drag that just ended. The failed-drop callback comes
		/// last.
		/// </summary>
		protected override void DragDone(bool dragSuccess)
		{
			this._callbacks.HandleDragEnd(this);

			var needToRemove = !dragSuccess && this._dragging;
			base.DragDone(dragSuccess);
			
			if (needToRemove)
				this._callbacks.HandleDropFailed(this);
		}

		public CrusadeManagementSlotTooltip ShowTooltip()
		{
			return Main.Instance.GuiManager.ShowTooltip<CrusadeManagementSlotTooltip>(this.GetComponentInParent<GuiBase>(), this._portraitContainer.position);
		}

		public void OnClicked()
		{
			this._callbacks.HandleClick(this);
		}

		protected override void CreateDraggedItem(Vector2 position)
		{
			base.CreateDraggedItem(position);

			var crusadeItem = this._draggedItem as CrusadeManagementSquadUnitSlot;
			if (crusadeItem != null)
			{
				// The dragged copy is made square at 1.2 times the original's width and loses its
				// health bar. For example, a slot 100 wide gives a copy of 120 by 120.
				crusadeItem.RectTransform.sizeDelta = new Vector2(crusadeItem._original.RectTransform.rect.size.x * 1.2f, crusadeItem._original.RectTransform.rect.size.x * 1.2f);
				crusadeItem.HideHealthbar();
			}

			this._callbacks.HandleDragStart(this);
		}

		private void HideHealthbar()
		{
			this._health.gameObject.SetActive(false);
		}

		public void SetTroubledAnimation(bool troubled)
		{
			// A random offset between 0 and 1 is set only when the effect is turned on. Turning it
			// off leaves the last offset in place.
			if (troubled)
				this._animator.SetFloat("TroubledOffset", UnityEngine.Random.Range(0.0f, 1.0f));

			this._animator.SetBool("Troubled", troubled);
		}

		public void PlaySelectedAnimation()
		{
			this._animator.SetTrigger("Select");
		}
	}
}
