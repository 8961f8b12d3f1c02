/*
 * Drives one trophy pedestal slot in the trophy dialog. Init sets up its locked or unlocked look,
 * its trophy id and its draggable trophy item from a pedestal record. A click raises OnClickBySlot
 * with the slot itself, and the animator shows selection or a "troubled" state. The slot's own
 * drag handlers do nothing, so any dragging is done by the child draggable item.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Sh.Trophy;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Trophy
{
	public class TrophySlot : DragItemBase
	{
		[SerializeField] private int _slotId;
		[SerializeField] private GameObject _glow;
		[SerializeField] private GameObject _light;
		[SerializeField] private Image _slot;
		[SerializeField] private GameObject _smallLight;
		[SerializeField] private GameObject _lock;
		[SerializeField] private GameObject _question;
		[SerializeField] private Color _defaultColor;
		[SerializeField] private Color _lockColor;
		[SerializeField] private Animator _animator;
		[SerializeField] [SuppressMessage("ReSharper", "MemberInitializerValueIgnored")] private TrophiesDraggbleItem _draggableItem;

		public int SlotId => _slotId;
		public bool IsUnlock { get; set; }
		public bool IsEmpty { get; private set; }
		/// <summary>
		/// Set to -1 when the pedestal holds no trophy, with IsEmpty true.
		/// </summary>
		public int TrophyId { get; private set; }

		public event Action<TrophySlot> OnClickBySlot;

		public void Init(TrophyPedestal trophyPedestal, TrophyData trophyData)
		{
			IsUnlock = trophyPedestal.IsOpen;

			_glow.gameObject.SetActive(false);
			_light.gameObject.SetActive(false);
			// Locked slots get _lockColor and the lock icon. The question mark is set here and
			// then set again below once it is known whether a trophy is present.
			_slot.color = IsUnlock ? _defaultColor : _lockColor;
			_lock.SetActive(!IsUnlock);
			_question.SetActive(IsUnlock);

			bool isTrophy = trophyPedestal.TrophyId != null;
			_smallLight.gameObject.SetActive(!isTrophy);
			// The question mark shows only on an unlocked slot that is empty. A slot with a trophy
			// shows glow and light instead of the small light.
			_question.SetActive(IsUnlock && !isTrophy);
			_glow.gameObject.SetActive(isTrophy);
			_light.gameObject.SetActive(isTrophy);

			IsEmpty = trophyPedestal.TrophyId == null;
			TrophyId = trophyPedestal.TrophyId ?? -1;

			_draggableItem.gameObject.SetActive(!IsEmpty);
			if (!IsEmpty)
			{
				// trophyData is used only when a trophy is present, so an empty pedestal may pass
				// null.
				_draggableItem.SetTrophyData(trophyData);
			}
		}

		public void OnClick()
		{
			OnClickBySlot?.Invoke(this);
		}

		public override void OnBeginDrag(PointerEventData eventData) { }

		public override void OnDrag(PointerEventData eventData) { }

		public override void OnEndDrag(PointerEventData eventData) { }

		protected override void DragDone(bool dragSuccess) { }

		public void PlaySelectedAnimation()
		{
			// A locked slot ignores both the selection and the troubled animation.
			if (!IsUnlock)
			{
				return;
			}

			_animator.SetTrigger("Select");
		}

		public void SetTroubledAnimation(bool troubled)
		{
			if (!IsUnlock)
			{
				return;
			}

			// The trophy item is hidden while the slot is troubled and shown again afterwards only
			// if the slot holds a trophy.
			_draggableItem.gameObject.SetActive(!IsEmpty && !troubled);
			if (troubled)
			{
				// Each troubled slot gets a random offset in 0..1, so several slots set troubled
				// at once do not run the animation in lockstep.
				_animator.SetFloat("TroubledOffset", UnityEngine.Random.Range(0f, 1f));
			}
			_animator.SetBool("Troubled", troubled);
		}
	}
}
