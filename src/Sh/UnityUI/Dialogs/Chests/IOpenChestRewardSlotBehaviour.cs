namespace Sh.UnityUI.Dialogs.Chests {
	using System;
	using UnityEngine;

	/// <summary>
	/// What drives one card of the chest opening: its place in the chain, its show effect, the
	/// slot it wraps, and the animation stages that the card reports.
	/// </summary>
	public interface IOpenChestRewardSlotBehaviour {
		event Action<IOpenChestRewardSlotBehaviour> OnShowNext;
		event Action<IOpenChestRewardSlotBehaviour> OnMoveToStartPosition;
		event Action<IOpenChestRewardSlotBehaviour> OnRelocate;
		event Action<IOpenChestRewardSlotBehaviour> OnAnimationFinished;

		int Index { get; }
		IOpenChestRewardSlotEffectDataProvider EffectsDataProvider { get; }
		MonoBehaviour WrappedRewardSlot { get; }
		OpenChestRewardSlot OpenChestRewardSlot { get; set; }

		bool AutoSetWrappedSlotNeeded();
		void ShowNext();
		void MoveToStartPosition();
		void Relocate();
		void AnimationFinished();
	}

	/// <summary>
	/// Names the show effect of a card (the child of the card prefab that stays).
	/// </summary>
	public interface IOpenChestRewardSlotEffectDataProvider {
		string GetEffectName();
	}

	/// <summary>
	/// One shared provider per rarity, so equal rewards get the same instance (the clan carousel
	/// pools its cards by it). A reward without rarity shows the common effect.
	/// </summary>
	public static class OpenChestEffectDataProviderFactory {
		private static readonly System.Collections.Generic.Dictionary<Settings.Rarity, IOpenChestRewardSlotEffectDataProvider> Providers =
			new System.Collections.Generic.Dictionary<Settings.Rarity, IOpenChestRewardSlotEffectDataProvider>();

		public static IOpenChestRewardSlotEffectDataProvider Create(IRewardShortDescription reward) {
			Settings.Rarity rarity = reward.GetRarity() ?? default(Settings.Rarity);
			IOpenChestRewardSlotEffectDataProvider provider;
			if (!Providers.TryGetValue(rarity, out provider)) {
				provider = new RarityEffectDataProvider(rarity);
				Providers.Add(rarity, provider);
			}
			return provider;
		}

		private class RarityEffectDataProvider : IOpenChestRewardSlotEffectDataProvider {
			private readonly string _effectName;

			public RarityEffectDataProvider(Settings.Rarity rarity) {
				_effectName = rarity.ToString();
			}

			public string GetEffectName() {
				return _effectName;
			}
		}
	}
}
