/*
 * Gates clan requests on the client before they are sent, reading all state through the
 * ClanManager given to the constructor. Each public Can method chains private checks with &&, so
 * the first failing check ends the chain and at most one message is shown. Most chains check the
 * lock first, then clan membership, then the role's permission. CanJoinClan runs the lock check
 * last and skips it when silent. CanSendChatMessage skips it entirely.
 */
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;

namespace Sh.Clans
{
    /// <summary>
    /// The local checks before a clan request is sent. Each returns false when the request must
    /// not go; a check the player can act on shows its message, while a busy (locked) manager or
    /// a state the UI should not have offered is only logged.
    /// </summary>
    public class ClanManagerChecks
    {
        /// <summary>
        /// Supplies the clan, role, lock, clan room and donate state that every check reads, and
        /// shows the error messages.
        /// </summary>
        private readonly ClanManager _manager;

        public ClanManagerChecks(ClanManager manager)
        {
            _manager = manager;
        }

        /// <summary>
        /// Unlike the private checks it takes no silent flag. It never shows a message, only logs
        /// an error.
        /// </summary>
        public bool AssertPlayerHasClan()
        {
            if (_manager.IsPlayerInClan())
            {
                return true;
            }
            Logger.Error("ClanManagerChecks: player has no clan");
            return false;
        }

        /// <summary>
        /// First in most chains, so a busy manager stops a request before any player-facing message
        /// can appear.
        /// </summary>
        private bool IsNotLocked()
        {
            if (!_manager.IsLocked())
            {
                return true;
            }
            Logger.Warning("ClanManagerChecks: clan manager is locked");
            return false;
        }

        /// <summary>
        /// The silent flag only hides the message; the result is the same either way.
        /// </summary>
        private bool HasClanRoom(bool silent)
        {
            if (_manager.HasClanRoom())
            {
                return true;
            }
            if (!silent)
            {
                _manager.ShowErrorLid("LID.Clans.Warning.BuildClanRoomFirst");
            }
            return false;
        }

        private bool IsNotInClan(bool silent)
        {
            if (!_manager.IsPlayerInClan())
            {
                return true;
            }
            if (!silent)
            {
                _manager.ShowErrorLid("LID.Clans.Error.PlayerIsAlreadyInAnotherClan");
            }
            return false;
        }

        /// <summary>
        /// Takes an already computed permission, so each caller decides which authority applies. It
        /// is never silent.
        /// </summary>
        private bool PlayerRoleAllows(bool allowed)
        {
            if (allowed)
            {
                return true;
            }
            _manager.ShowErrorLid("LID.Clans.Error.NotEnoughRights");
            return false;
        }

        public bool CanCreateClan()
        {
            // With a player already in a clan and no clan room, only the already-in-another-clan
            // message is shown, because the chain stops there.
            return IsNotLocked() && IsNotInClan(false) && HasClanRoom(false);
        }

        public bool CanEditClan()
        {
            // CanEditSquad reads the role's CanEditClan authority.
            return IsNotLocked() && AssertPlayerHasClan() && PlayerRoleAllows(_manager.GetPlayerRole().CanEditSquad);
        }

        public bool CanLeaveClan()
        {
            return IsNotLocked() && AssertPlayerHasClan();
        }

        /// <summary>
        /// With silent set (whether to offer the join button) nothing is shown.
        /// </summary>
        public bool CanJoinClan(IClanData clan, bool silent)
        {
            // The order is membership, clan room, capacity, then rating. Only the first failure
            // shows its message.
            if (!IsNotInClan(silent) || !HasClanRoom(silent))
            {
                return false;
            }
            // The test is >=, so a clan with MembersCount 30 and MaxMembersCount 30 counts as
            // full.
            if (clan.MembersCount >= clan.MaxMembersCount)
            {
                if (!silent)
                {
                    _manager.ShowErrorLid("LID.Clans.Error.TargetClanIsFull");
                }
                return false;
            }
            // A rating equal to MinRatingToJoin passes.
            if (Main.Instance.Session.Owner.Rating < clan.MinRatingToJoin)
            {
                if (!silent)
                {
                    _manager.ShowErrorLid("LID.Clans.Error.NotEnoughRatingToJoin");
                }
                return false;
            }
            // The lock check is skipped when silent, so the join button can be offered while the
            // manager is busy. The lock decides only when the request is made.
            return silent || IsNotLocked();
        }

        public bool CanSendChatMessage()
        {
            // No lock check, so chat can be sent while the manager is locked.
            return AssertPlayerHasClan();
        }

        /// <summary>
        /// Shared by kick, promote, demote and set-role. None of these shows a message for a bad
        /// target; it is only logged.
        /// </summary>
        private bool CanManageMember(int targetId)
        {
            if (!IsNotLocked() || !AssertPlayerHasClan())
            {
                return false;
            }
            // A target equal to Game.Id is refused, as is any id not found in the player's clan.
            if (targetId == Game.Id || !_manager.GetPlayerClan().ContainsMember(targetId))
            {
                Logger.Error("ClanManagerChecks: no such member to manage " + targetId);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only a member of a higher rank may kick.
        /// </summary>
        public bool CanKickFromClan(int targetId)
        {
            if (!CanManageMember(targetId))
            {
                return false;
            }
            IClanRole target = _manager.GetPlayerClan().GetMember(targetId).Role;
            // Needs the invite-and-accept authority and a strictly higher rank. Two members of
            // equal rank fail, and NotEnoughRights is shown.
            return PlayerRoleAllows(_manager.GetPlayerRole().Authorities.CanInviteAndAcceptNewMembers
                                    && ClanChangeRoleOperationFactory.GetRank(_manager.GetPlayerRole()) > ClanChangeRoleOperationFactory.GetRank(target));
        }

        public bool CanPromote(int targetId)
        {
            // Promote, demote and set-role check only the lock, the clan and the target; no role
            // authority is tested here.
            return CanManageMember(targetId);
        }

        public bool CanDemote(int targetId)
        {
            return CanManageMember(targetId);
        }

        public bool CanSetMemberRole(int targetId)
        {
            return CanManageMember(targetId);
        }

        public bool CanAcceptJoinRequest()
        {
            return IsNotLocked() && AssertPlayerHasClan() && PlayerRoleAllows(_manager.GetPlayerRole().Authorities.CanInviteAndAcceptNewMembers);
        }

        public bool CanRejectJoinRequest()
        {
            // Rejecting needs the same authority as accepting.
            return CanAcceptJoinRequest();
        }

        public bool CanAcceptInviteToClan()
        {
            // Same chain as CanCreateClan.
            return IsNotLocked() && IsNotInClan(false) && HasClanRoom(false);
        }

        public bool CanSetClanMessageOfTheDay()
        {
            return IsNotLocked() && AssertPlayerHasClan() && PlayerRoleAllows(_manager.GetPlayerRole().Authorities.CanSetMessageOfTheDay);
        }

        public bool CanRequestDonate()
        {
            // Asking for a donation also needs a clan room. The cooldown message shows only after
            // the other checks pass.
            if (!IsNotLocked() || !AssertPlayerHasClan() || !HasClanRoom(false))
            {
                return false;
            }
            if (_manager.GetDonateSystem().RequestIsOnCooldown())
            {
                _manager.ShowErrorLid("LID.Clan.RequestResources.OnCooldown");
                return false;
            }
            return true;
        }
    }
}
