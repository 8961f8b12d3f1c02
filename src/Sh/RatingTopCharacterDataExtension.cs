/*
 * Holds a character and its optional clan. With no clan, it shows a localized placeholder name and
 * a null emblem.
 */
using Sh.ServerInteraction;

namespace Sh {
	public class RatingTopCharacterDataExtension {
		public Character Character;
		public Clans.IClanData ClanData;
		public string ClanName => ClanData == null ? Localization.Get("LID.Clans.EmptyClan") : ClanData.Name;
		public ClanInfo.Types.ClanEmblem ClanEmblem => ClanData == null ? null : ClanData.Emblem;
	}
}
