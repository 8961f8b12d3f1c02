namespace Sh.UnityUI.Dialogs.Chests {
	using UnityEngine;

	/// <summary>
	/// The chest scene of an opening: the root object with its chest model, which a skip moves
	/// forward to SkipNormalizedTime; Destroy removes the scene.
	/// </summary>
	public abstract class OpenChestAnimationBehaviour {
		protected const float SkipNormalizedTime = 0.5f;

		protected OpenChestAnimationBehaviour(GameObject chestPrefab) {
			Root = Object.Instantiate(Main.Instance.ChestResourcesManager.GetRootObjectPrefab());
			Root.OnSpeedUpAction = ForceShow;
			if (chestPrefab != null) {
				ChestObject = Object.Instantiate(chestPrefab, Root.ChestParentTransform, false);
			}
		}

		public OpenChestRootObject Root { get; private set; }

		protected GameObject ChestObject { get; private set; }

		public abstract void ForceShow();

		public virtual void Destroy() {
			if (Root != null) {
				Object.Destroy(Root.gameObject);
				Root = null;
			}
			ChestObject = null;
		}
	}

	/// <summary>
	/// A card that wraps a reward slot of the chest opening; its index is its place in the grid.
	/// </summary>
	public class DefaultOpenChestRewardSlotBehaviour : IOpenChestRewardSlotBehaviour {
		public event System.Action<IOpenChestRewardSlotBehaviour> OnShowNext;
		public event System.Action<IOpenChestRewardSlotBehaviour> OnMoveToStartPosition;
		public event System.Action<IOpenChestRewardSlotBehaviour> OnRelocate;
		public event System.Action<IOpenChestRewardSlotBehaviour> OnAnimationFinished;

		private readonly BaseRewardSlot _slot;

		public DefaultOpenChestRewardSlotBehaviour(BaseRewardSlot slot, int index) {
			_slot = slot;
			Index = index;
			IRewardSlotBuilder builder = slot.GetBuilder();
			EffectsDataProvider = builder != null ? OpenChestEffectDataProviderFactory.Create(builder) : null;
		}

		public int Index { get; private set; }

		public IOpenChestRewardSlotEffectDataProvider EffectsDataProvider { get; private set; }

		public MonoBehaviour WrappedRewardSlot { get { return _slot; } }

		public OpenChestRewardSlot OpenChestRewardSlot { get; set; }

		public bool AutoSetWrappedSlotNeeded() { return true; }

		public void ShowNext() {
			if (OnShowNext != null) OnShowNext(this);
		}

		public void MoveToStartPosition() {
			if (OnMoveToStartPosition != null) OnMoveToStartPosition(this);
		}

		public void Relocate() {
			if (OnRelocate != null) OnRelocate(this);
		}

		public void AnimationFinished() {
			if (OnAnimationFinished != null) OnAnimationFinished(this);
		}
	}
}
