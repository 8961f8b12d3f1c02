/*
 * Drives the reward reveal when a chest is opened: a chest prefab animation plus one card per
 * reward, laid out in rows of up to five. Each card view (OpenChestRewardSlot) steps through a
 * one-way state sequence and forwards each step once to its IOpenChestRewardSlotBehaviour, which
 * raises a matching event with itself as sender. DefaultOpenChestAnimationBehaviour subscribes to
 * those events: show-next activates the following card, move-to-start tweens the card to its grid
 * spot, and relocate re-centres earlier cards for the new count. ForceShow skips ahead by jumping
 * animators forward, forcing every card and firing OnAnimationEnd after a short delay. Init must
 * run on a card before any of its step methods.
 */
namespace Sh.UnityUI.Dialogs.Chests {
	using System;
	using System.Linq;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Chests;
	using Components;
	using Settings;
	using UI;

	/// <summary>
	/// Raises each event only when it has subscribers, passing itself. It exposes no wrapped slot
	/// and reports that none should be attached, so OpenChestRewardSlot.Init never calls
	/// SetWrappedSlot for it.
	/// </summary>
	public class ClanOpenChestRewardSlotBehaviour : IOpenChestRewardSlotBehaviour {
		public event Action<IOpenChestRewardSlotBehaviour> OnShowNext;

		public event Action<IOpenChestRewardSlotBehaviour> OnMoveToStartPosition;

		public event Action<IOpenChestRewardSlotBehaviour> OnRelocate;

		public event Action<IOpenChestRewardSlotBehaviour> OnAnimationFinished;

		public ClanOpenChestRewardSlotBehaviour(IRewardShortDescription reward) {
			this.EffectsDataProvider = OpenChestEffectDataProviderFactory.Create(reward);
		}

		public int Index { get; set; }

		public IOpenChestRewardSlotEffectDataProvider EffectsDataProvider { get; private set; }

		public MonoBehaviour WrappedRewardSlot {get { return null; }}

		public OpenChestRewardSlot OpenChestRewardSlot {get; set; }

		public bool AutoSetWrappedSlotNeeded() { return false; }

		public void ShowNext() {
			if (OnShowNext != null) {
				OnShowNext(this);
			}
		}

		public void MoveToStartPosition() {
			if (OnMoveToStartPosition != null) {
				OnMoveToStartPosition(this);
			}
		}

		public void Relocate() {
			if (OnRelocate != null) {
				OnRelocate(this);
			}
		}

		public void AnimationFinished() {
			if (OnAnimationFinished != null) {
				OnAnimationFinished(this);
			}
		}
	}

	public class ClanRewardOpenChestAnimationBehaviour : OpenChestAnimationBehaviour {
		public ClanRewardOpenChestAnimationBehaviour(GameObject chestPrefab) : base(chestPrefab) {
			// Lifts the chest 2.75 units and tilts it, relative to wherever the base constructor
			// left the chest parent.
			Root.ChestParentTransform.position += new Vector3(0f, 2.75f, 0f);
			Root.ChestParentTransform.rotation = Quaternion.Euler(-9f, -3f, 0f);
		}

		public override void ForceShow() {
			var animator = ChestObject.GetComponent<Animator>();
			var animatorState = animator.GetCurrentAnimatorStateInfo(0);
			var playTime = animatorState.normalizedTime;

			// Past the skip point the chest is left alone; otherwise its base layer jumps there.
			if (playTime > SkipNormalizedTime) return;

			animator.Play(0, 0, SkipNormalizedTime);
			var particleSystems = ChestObject.GetComponentsInChildren<ParticleSystem>();
			// Only the InsideGlow and Backglow particle systems stay active and restart with no
			// start delay; every other system is switched off.
			foreach (var system in particleSystems) {
				system.gameObject.SetActive(system.name == "InsideGlow" || system.name == "Backglow");
				if (!system.gameObject.activeSelf) continue;
				var main = system.main;
				main.startDelay = 0;
				system.Play();
			}
		}
	}
}

namespace Sh.UnityUI.Dialogs.Chests {
	using System;
	using System.Collections;
	using UnityEngine;

	/// <summary>
	/// Per-card view whose AnimState only moves forward, so each step reaches the behaviour at most
	/// once until DropState or Init resets it.
	/// </summary>
	public class OpenChestRewardSlot : MonoBehaviour {
		/// <summary>
		/// Seconds into the card clip; ForceShow divides it by the clip length, so on a 3 s clip it
		/// becomes normalized time 0.7.
		/// </summary>
		private const float ForceShowSlotTimestamp = 2.1f;
		public GameObject[] ShowEffects;
		public RectTransform SlotHolder;
		public Animator Animator;
		private IOpenChestRewardSlotBehaviour _behaviour;
		private AnimState _curState;
		private string _animName;

		/// <summary>
		/// Keeps only the ShowEffects entry whose name matches the provider's effect name, or none
		/// when there is no provider. It then stores this view on the behaviour, which the layout
		/// code reads back, and resets the state.
		/// </summary>
		public void Init(IOpenChestRewardSlotBehaviour behaviour, string animName) {
			_behaviour = behaviour;
			_animName = animName;
			var provider = behaviour.EffectsDataProvider;
			for (int i = 0; i < ShowEffects.Length; i++) {
				var effect = ShowEffects[i];
				if (effect == null) continue;
				if (provider == null || effect.name != provider.GetEffectName()) {
					effect.SetActive(false);
					// Destroy takes effect at the end of the frame, so the effect is hidden first
					// to vanish at once.
					Destroy(effect);
				}
			}
			if (behaviour.AutoSetWrappedSlotNeeded() && behaviour.WrappedRewardSlot != null) {
				SetWrappedSlot(behaviour.WrappedRewardSlot, 1f);
			}
			behaviour.OpenChestRewardSlot = this;
			_curState = AnimState.None;
		}

		/// <summary>
		/// Resets the holder's parent transform, reparents the slot without keeping its world pose,
		/// then zeroes its rotation and position and scales x and y only.
		/// </summary>
		public void SetWrappedSlot(MonoBehaviour slot, float localScale) {
			SlotHolder.transform.parent.localRotation = Quaternion.identity;
			SlotHolder.transform.parent.localScale = Vector3.one;
			SlotHolder.transform.parent.localPosition = Vector3.zero;
			slot.transform.SetParent(SlotHolder, false);
			slot.transform.localRotation = Quaternion.identity;
			SlotHolder.transform.parent.localScale = Vector3.one;
			slot.transform.localScale = new Vector3(localScale, localScale, 1f);
			slot.transform.localPosition = Vector3.zero;
		}

		/// <summary>
		/// Jumps the card clip to the 2.1 s point unless it is already there or beyond, then runs
		/// the pending steps.
		/// </summary>
		public void ForceShow() {
			var animatorState = Animator.GetCurrentAnimatorStateInfo(0);
			var playTime = animatorState.normalizedTime;
			var playSpan = ForceShowSlotTimestamp/animatorState.length;

			if (playTime >= playSpan) return;

			Animator.Play(_animName, 0, playSpan);
			StartCoroutine(InvokeCallbacks());
		}

		/// <summary>
		/// Waits for the end of the frame, then runs the three steps in order; a step already
		/// reached is skipped by its own guard.
		/// </summary>
		private IEnumerator InvokeCallbacks() {
			yield return new WaitForEndOfFrame();
			ShowNextSlot();
			MoveToStartPos();
			RelocateSlots();
		}

		public void DropState() {
			_curState = AnimState.None;
		}

		/// <summary>
		/// Every activation restarts the card clip from its start; ShowSlot activates cards, so
		/// that is what starts each card.
		/// </summary>
		protected void OnEnable() {
			Animator.Play(_animName, 0);
		}

		/// <summary>
		/// The state check comes before the Init check, so repeated calls return quietly. The state
		/// is raised before the behaviour is called, so a re-entrant call also returns.
		/// </summary>
		public void ShowNextSlot() {
			if (_curState >= AnimState.NextSlot) return;
			if (_behaviour == null) throw new Exception("Call ShowNextSlot before Init");
			_curState = AnimState.NextSlot;
			_behaviour.ShowNext();
		}

		/// <summary>
		/// The guards compare with &gt;=, so reaching a later step first turns the earlier ones
		/// into no-ops: after RelocateSlots, ShowNextSlot does nothing.
		/// </summary>
		public void MoveToStartPos() {
			if (_curState >= AnimState.MoveToStartPos) return;
			if (_behaviour == null) throw new Exception("Call MoveToStartPos before Init");
			_curState = AnimState.MoveToStartPos;
			_behaviour.MoveToStartPosition();
		}

		public void RelocateSlots() {
			if (_curState >= AnimState.Relocate) return;
			if (_behaviour == null) throw new Exception("Call RelocateSlots before Init");
			_curState = AnimState.Relocate;
			_behaviour.Relocate();
		}

		public void AnimationFinished() {
			if (_curState >= AnimState.Finished) return;
			if (_behaviour == null) throw new Exception("Call AnimationFinished before Init");
			_curState = AnimState.Finished;
			_behaviour.AnimationFinished();
		}

		/// <summary>
		/// The declared order is what the &gt;= guards rely on.
		/// </summary>
		private enum AnimState {
			None = 0,
			NextSlot,
			MoveToStartPos,
			Relocate,
			Finished,
		}
	}
}

namespace Sh.UnityUI.Dialogs.Chests {
	using System;
	using UnityEngine;
	using UnityEngine.UI;
	using System.Collections;

	/// <summary>
	/// Holds the dialog's scene references. Camera searches the children again on every read.
	/// </summary>
	public class OpenChestRootObject : MonoBehaviour {
		public Transform ChestParentTransform;
		public Transform RewardsParentTransform;
		public ScrollRect ScrollRect;
		public RectTransform Content;
		public Camera Camera { get { return GetComponentInChildren<Camera>(); } }
		[SerializeField] private RectTransform _rootTransform;
		[SerializeField] private Mask _mask;
		[SerializeField] private Image _scrollBack;
		public Action OnSpeedUpAction;

		/// <summary>
		/// Scrolling, masking and raycasts on the scroll background are switched together.
		/// </summary>
		public void SetScrollState(bool isActive) {
			ScrollRect.enabled = isActive;
			_mask.enabled = isActive;
			_scrollBack.raycastTarget = isActive;
		}

		/// <summary>
		/// Turns scrolling off, then parents the ui under the root keeping its local layout.
		/// </summary>
		public void AddCustomUi(RectTransform ui) {
			SetScrollState(false);
			ui.SetParent(_rootTransform, false);
		}

		public void SetScrollState(bool isActive, float delay) {
			StartCoroutine(Coroutine(isActive, delay));
		}

		/// <summary>
		/// WaitForSeconds uses scaled time, and the coroutine stops if this object is disabled or
		/// destroyed first.
		/// </summary>
		private IEnumerator Coroutine(bool isActive, float delay) {
			yield return new WaitForSeconds(delay);
			SetScrollState(isActive);
		}

		public void OnSpeedUp() {
			if (OnSpeedUpAction != null) OnSpeedUpAction();
		}

		/// <summary>
		/// Drops the callback so nothing stays referenced from the destroyed root.
		/// </summary>
		private void OnDestroy() {
			OnSpeedUpAction = null;
		}
	}
}

namespace Sh.UnityUI.Dialogs.Chests {
	using System;
	using System.Linq;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using Components;
	using Settings;

	/// <summary>
	/// Builds one card per reward and places cards in rows of MaxInRow, growing the block upward as
	/// rows are added.
	/// </summary>
	public class DefaultOpenChestAnimationBehaviour : OpenChestAnimationBehaviour {
		private const float RewardSlotSize = 186f;
		private const float HorizontalSlotOffset = 200f;
		private const float VerticalSlotOffset = 195f;
		private static readonly Vector3 StartSlotPos = new Vector3(0, 140, 0);
		private static readonly Vector3 StartSlotPosSmall = new Vector3(0, 190, 0);

		private const int MaxInRow = 5;

		public event Action OnAnimationEnd;
		public event Action OnSlotAdded;

		private bool _animationEnd;
		private readonly List<IOpenChestRewardSlotBehaviour> _allRewardSlots = new List<IOpenChestRewardSlotBehaviour>();
		private bool _forceShow;
		private readonly string _chestSound;

		public DefaultOpenChestAnimationBehaviour(GameObject chestPrefab, string chestSound, IList<Reward> rewards) : base(chestPrefab) {
			_chestSound = chestSound;
			Root.SetScrollState(false);

			var allSlots = RewardSlotGenerator.CreateRewardBuilders(rewards);
			foreach (var slotBuilder in allSlots) {
				CreateRewardSlot(slotBuilder);
			}

			// Content height covers at least two rows. It rounds up, so 12 cards give 3 rows.
			var horizontalRowsCount = (_allRewardSlots.Count + MaxInRow - 1) / MaxInRow;
			if (horizontalRowsCount < 2) {
				horizontalRowsCount = 2;
			}
			Root.Content.sizeDelta = new Vector2(Root.Content.sizeDelta.x, VerticalSlotOffset * horizontalRowsCount);
			// Normalized position 0 is the bottom of the scroll content.
			Root.ScrollRect.verticalNormalizedPosition = 0;
			// Activating card 0 starts its clip, and each card's show-next step activates the
			// following one. With no cards this goes straight to the finishing branch.
			ShowSlot(0);

			if (!String.IsNullOrEmpty(_chestSound)) {
				Main.Instance.Audio.PlaySound(_chestSound, 1);
			}
		}

		public override void Destroy () {
			base.Destroy();
			OnAnimationEnd = null;
			OnSlotAdded = null;
		}

		/// <summary>
		/// A null slot is skipped before the behaviour is made, so each behaviour's index equals
		/// its position in _allRewardSlots.
		/// </summary>
		private void CreateRewardSlot(IRewardSlotBuilder slotBuilder) {
			var slot = RewardSlotGenerator.CreateSlot(slotBuilder, SlotVisualOptions.Default.SetFlag(SlotFlags.ALLOW_DISENCHANT, true).SetBackResource(SlotBackResource.Filled));
			if (slot == null) return;
			slot.GetComponent<RectTransform>().sizeDelta = Vector2.one * RewardSlotSize;
			var behaviour = new DefaultOpenChestRewardSlotBehaviour(slot, _allRewardSlots.Count);
			var obj = OpenChestRewardSlot.Instantiate(Main.Instance.ChestResourcesManager.GetChestRewardSlotPrefab(), Root.RewardsParentTransform);
			obj.Init(behaviour, "card");
			Add(behaviour);
		}

		/// <summary>
		/// The flag is set before waiting, so only the first caller fires OnAnimationEnd, after its
		/// own delay (1.5 s from ShowSlot, 0.33 s from ForceShow).
		/// </summary>
		private IEnumerator FinishAnimation(float finishTime) {
			if (_animationEnd) yield break;
			_animationEnd = true;
			yield return new WaitForSeconds(finishTime);
			if (OnAnimationEnd != null) OnAnimationEnd();
		}

		private void Add(IOpenChestRewardSlotBehaviour behaviour) {
			_allRewardSlots.Add(behaviour);
			behaviour.OnShowNext += OnShowNext;
			behaviour.OnMoveToStartPosition += OnMoveToStartPosition;
			behaviour.OnRelocate += OnRelocate;
			behaviour.OnAnimationFinished += OnAnimationFinished;
		}

		/// <summary>
		/// On the last card the index runs past the end, which makes ShowSlot finish the animation.
		/// </summary>
		private void OnShowNext(IOpenChestRewardSlotBehaviour behaviour) {
			ShowSlot(behaviour.Index + 1);

			if (OnSlotAdded != null) OnSlotAdded();
		}

		private void OnMoveToStartPosition(IOpenChestRewardSlotBehaviour behaviour) {
			// Counts active cards up to and including this one, which sets how many positions the
			// layout is spread over.
			var activeSlots = _allRewardSlots.Count(item => item.OpenChestRewardSlot.gameObject.activeSelf && item.Index <= behaviour.Index);
			TweenPosition.Begin(behaviour.OpenChestRewardSlot.gameObject, 0.33f, GetSlotPos(behaviour.Index, activeSlots));
		}

		/// <summary>
		/// Moves only earlier active cards, using the new count, so rows re-centre as cards arrive;
		/// the card itself is tweened by its move-to-start step.
		/// </summary>
		private void OnRelocate(IOpenChestRewardSlotBehaviour behaviour) {
			var activeSlots = _allRewardSlots.Count(item => item.OpenChestRewardSlot.gameObject.activeSelf && item.Index <= behaviour.Index);
			foreach (var item in _allRewardSlots) {
				if (item.OpenChestRewardSlot.gameObject.activeSelf && item.Index < behaviour.Index) {
					TweenPosition.Begin(item.OpenChestRewardSlot.gameObject, 0.2f, GetSlotPos(item.Index, activeSlots));
				}
			}
		}

		private void OnAnimationFinished(IOpenChestRewardSlotBehaviour behaviour) {
		}

		/// <summary>
		/// Runs once, and never after the animation has ended. The chest sound is forced to play,
		/// then muffled.
		/// </summary>
		public override void ForceShow() {
			if (_animationEnd || _forceShow) return;
			_forceShow = true;
			if (!String.IsNullOrEmpty(_chestSound)) {
				Main.Instance.Audio.ForcePlaySound(_chestSound);
				Main.Instance.Audio.MuffleSound(_chestSound);
			}

			if (ChestObject != null) {
				var animator = ChestObject.GetComponent<Animator>();
				var animatorState = animator.GetCurrentAnimatorStateInfo(0);
				var playTime = animatorState.normalizedTime;

				if (playTime < SkipNormalizedTime) {
					animator.Play(0, 0, SkipNormalizedTime);
					var particleSystems = ChestObject.GetComponentsInChildren<ParticleSystem>();
					foreach (var system in particleSystems) {
						system.gameObject.SetActive(system.name == "InsideGlow" || system.name == "Backglow");
						if (!system.gameObject.activeSelf) continue;
						var main = system.main;
						main.startDelay = 0;
						system.Play();
					}
				}
			}

			// OnAnimationEnd fires 0.33 s later however many cards are still queued.
			Root.StartCoroutine(QueuedForceShow());
			Root.StartCoroutine(FinishAnimation(0.33f));
		}

		/// <summary>
		/// Activates any hidden card, forces it to its 2.1 s point, and waits 0.1 s before the
		/// next.
		/// </summary>
		private IEnumerator QueuedForceShow() {
			foreach (var slot in _allRewardSlots) {
				if (!slot.OpenChestRewardSlot.gameObject.activeSelf) {
					ShowSlot(slot.Index);
				}
				slot.OpenChestRewardSlot.ForceShow();
				yield return new WaitForSeconds(0.1f);
			}
		}

		/// <summary>
		/// Past the end, finishes after 1.5 s and enables scrolling after 1.5 s only for more than
		/// two full rows: 11 cards gives 2.2, so on; 10 gives 2.0, so off.
		/// </summary>
		private void ShowSlot(int slotIndex) {
			if (slotIndex >= _allRewardSlots.Count) {
				if (Root != null) {
					Root.StartCoroutine(FinishAnimation(1.5f));
					Root.SetScrollState(_allRewardSlots.Count*1f/MaxInRow > 2, 1.5f);
				}
				return;
			}
			var slot = _allRewardSlots[slotIndex];
			if (slot.OpenChestRewardSlot.gameObject.activeSelf) return;
			slot.OpenChestRewardSlot.gameObject.SetActive(true);
		}

		/// <summary>
		/// Example: index 6 with 7 active gives row 1, column 1 and 2 cards in that row, from
		/// (0,190). Columns and rows make (200,-5); centring the row subtracts 100 to give
		/// (100,-5); one extra line lifts it 195 to (100,190).
		/// </summary>
		private static Vector3 GetSlotPos(int curSlotIndex, int activeSlots) {
			var verticalOffset = new Vector3(0f, -VerticalSlotOffset, 0f);
			var horizontalOffset = new Vector3(HorizontalSlotOffset, 0f, 0f);
			//horizontal row
			var rowIndex = curSlotIndex / MaxInRow;
			//column index
			var columnIndex = (curSlotIndex - rowIndex * MaxInRow);
			//count of active slots in horizontal row
			var activeALine = activeSlots - (rowIndex * MaxInRow);
			// Rows before the last are full, so their count is capped at MaxInRow.
			if (activeALine-MaxInRow >= 0) {
				activeALine = MaxInRow;
			}
			//count of lines
			var activeSlotsCount = (activeSlots - 1) / MaxInRow;

			// Layouts with more than ten active cards start 50 units lower.
			var startPos = activeSlots <= 10 ? StartSlotPosSmall : StartSlotPos;
			var temp = startPos + columnIndex * horizontalOffset + rowIndex * verticalOffset;

			//Add horizontal offset if row is not filled
			temp += (activeALine-1) * (- horizontalOffset * 0.5f);
			
			//after adding new line
			temp += activeSlotsCount * - verticalOffset;
			
			return temp;
		}
	}
}
