/*
 * Resource info view data: localized name and description with format arguments, count text, icon
 * and scale, color, share button, and display flags.
 */
using UnityEngine;

namespace Sh.UnityUI
{
	public interface IResourceInfoProvider
	{
		string GetLocalizedName();
		string GetLocalizedDescription(params object[] args);
		string GetFormattedCount();

		string YouGetDescription();
		bool HasValuableCount();

		Sprite GetIcon();
		float GetIconScale();

		bool IsChangeColorNeeded();
		Color GetColor();

		bool HasShareButton();
		
		void HandleShareClick();

		bool NeedReplaceGetDescription();
	}
}
