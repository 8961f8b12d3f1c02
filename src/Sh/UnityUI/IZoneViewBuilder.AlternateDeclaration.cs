/*
 * Builds a travel zone view: title id, locked title style, locked and disabled checks,
 * descriptions, object names, unlock animation key and a fake-space flag.
 */
using Sh.UnityUI.Screens.BattleMap;
using UnityEngine;

namespace Sh.UnityUI
{
	public interface IZoneViewBuilder
	{
		string TitleLid { get; }

		TitleType LockedTitleType { get; }

		bool IsLocked();

		bool IsDisabled();

		void BuildDescriptions(Transform descContainer, TravelZoneDescription descPrefab);

		void SetObjectNames(GameObject mainObject, GameObject buttonObject);

		string GetUnlockAnimationDisplayedKey();

		bool IsFakeSpaceEnabled();
	}
}
