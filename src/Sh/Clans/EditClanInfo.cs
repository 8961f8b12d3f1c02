/*
 * Edited clan settings: ApplyTo builds a new ClanInfo that keeps the existing id, name and rating
 * and takes policy, emblem, description, entry rating and locale from this object.
 */
using Sh.ServerInteraction;

namespace Sh.Clans {
    public class EditClanInfo {
        public readonly string Description;
        public readonly int RatingToEnter;
        public readonly ClanInvitePolicy InvitePolicy;
        public readonly int LocaleId;
        public readonly ClanInfo.Types.ClanEmblem Emblem;
        
        public EditClanInfo(string description, int ratingToEnter, ClanInvitePolicy invitePolicy, int localeId, ClanInfo.Types.ClanEmblem emblem) {
            Description = description;
            RatingToEnter = ratingToEnter;
            InvitePolicy = invitePolicy;
            LocaleId = localeId;
            Emblem = emblem;
        }

        public ClanInfo ApplyTo(ClanInfo asProto) {
            // Optional fields are carried over only when present, passing null otherwise, and role
            // aliases only when the list is neither null nor empty.
            return new ClanInfo(
                asProto.Id, asProto.Name, asProto.Rating, InvitePolicy, Emblem,
                Description, RatingToEnter, asProto.HasMembersCount ? ( int? )asProto.MembersCount : null, LocaleId, asProto.HasClanWarRating ? ( int? )asProto.ClanWarRating : null,
                !asProto.RoleAliasesNullOrEmpty ? asProto.RoleAliasesList : null);
        }
    }
}
