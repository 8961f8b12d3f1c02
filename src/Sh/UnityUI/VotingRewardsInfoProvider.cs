/*
 * Describes voting rewards in the resource info dialog with fixed content and no per-instance
 * state. It supplies localization keys, the voting icon and a fixed RGB tint, and it shows no
 * count and no share button.
 */
using Sh.Utils;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI {
public class VotingRewardsInfoProvider : IResourceInfoProvider {
	public string GetLocalizedName() {
		return Localization.Get("LID.RewardInfo.Voting");
	}

	public string GetLocalizedDescription(params object[] args) {
		return Localization.Get("LID.Collection.ChestContent.VotingRewardDescription", args);
	}

	public string GetFormattedCount() {
		// There is no amount; HasValuableCount is false, so the dialog hides the count anyway.
		return string.Empty;
	}

	public string YouGetDescription() {
		// Only logs an error and returns an empty string. The dialog does not call this method
		// because NeedReplaceGetDescription is false.
		Logger.Error("VotingRewardsInfoProvider.YouGetDescription not implemented");
		return string.Empty;
	}

	public bool HasValuableCount() {
		return false;
	}

	public Sprite GetIcon() {
		return Main.Instance.SpriteStorages.VotingIconSprite;
	}

	public float GetIconScale() {
		return 1;
	}

	public bool IsChangeColorNeeded() {
		// The background is always tinted with the fixed colour from GetColor.
		return true;
	}

	public Color GetColor() {
		return new Color(0f, 0.7372549f, 0.79607844f);
	}

	public bool HasShareButton() {
		return false;
	}

	public void HandleShareClick() {
		// Only logs an error; HasShareButton returns false, so the dialog hides the share button.
		Logger.Error("CardsPackRewardsInfoProvider.HandleShareClick not implemented");
	}

	public bool NeedReplaceGetDescription() {
		return false;
	}
}
}
