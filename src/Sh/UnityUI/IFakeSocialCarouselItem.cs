/*
 * Social carousel item: object name, id, wallpost, int creation time, int list of likes, comments,
 * item type, new flag, extra text arguments and character.
 */
using System.Collections.Generic;
using Sh.Settings;

namespace Sh.UnityUI
{
	public interface IFakeSocialCarouselItem
	{
		string GetGameObjectName();
		int GetId();
		FakeWallpost GetWallpostDescription();
		int GetCreateTime();
		List<int> GetLikes();
		List<WallpostComment> GetComments();
		FakeSocialCarousel.SocialCarouselItemType GetItemType();
		bool IsNew();
		object[] GetAdditionalText();
		SocialCharacter GetCharacter();
	}
}
