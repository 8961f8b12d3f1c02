/*
 * Decides whether one clan member may promote or demote another and wraps the answer in an
 * operation object. The factory computes everything at creation: a result code, the role the
 * target would get, the target, and which of the three injected actions applies. Callers read
 * CanBePerformed and GetNextRole to decide what to show, then call Perform, which runs the stored
 * action only on Success. Nothing is rechecked at that point, so an operation reflects the clan as
 * it was when built.
 */
using System;
using System.Linq;
using Sh.ServerInteraction;

namespace Sh.Clans
{
    /// <summary>
    /// Success is the only value on which Perform acts; the others tell the caller why nothing
    /// would happen.
    /// </summary>
    public enum ClanChangeRoleOperationResult
    {
        Success,
        NotEnoughRights,
        NotEnoughPlace,
        SubstitutionAlreadyExists
    }

    /// <summary>
    /// A promotion or demotion of one member by another, checked before it is sent.
    /// </summary>
    public interface IClanChangeRoleOperation
    {
        ClanChangeRoleOperationResult CanBePerformed();

        IClanRole GetNextRole();

        void Perform();
    }

    public interface IClanChangeRoleOperationFactory
    {
        IClanChangeRoleOperation Invalid();

        IClanChangeRoleOperation Promote(IClanDataFull clan, IClanMemberDataProvider actor, IClanMemberDataProvider target);

        IClanChangeRoleOperation Demote(IClanDataFull clan, IClanMemberDataProvider actor, IClanMemberDataProvider target);
    }

    /// <summary>
    /// Roles are linked from the lowest rank (Previous) to the highest (Next). A member may move
    /// another one only to a rank below their own; the head raising the substitution swaps the two.
    /// Ranks above SOLDIER are limited to MaxHighRanksCount members, and only one SUBSTITUTION may
    /// exist.
    /// </summary>
    public class ClanChangeRoleOperationFactory : IClanChangeRoleOperationFactory
    {
        private readonly Action<IClanMemberDataProvider> _demote;
        private readonly Action<IClanMemberDataProvider> _promote;
        private readonly Action<IClanMemberDataProvider> _switchSubstitutionAndHead;

        public ClanChangeRoleOperationFactory(Action<IClanMemberDataProvider> demote, Action<IClanMemberDataProvider> promote,
            Action<IClanMemberDataProvider> switchSubstitutionAndHead)
        {
            _demote = demote;
            _promote = promote;
            _switchSubstitutionAndHead = switchSubstitutionAndHead;
        }

        public IClanChangeRoleOperation Invalid()
        {
            // No role, target or action; Perform never reaches the null action because the result
            // is not Success.
            return new Operation(ClanChangeRoleOperationResult.NotEnoughRights, null, null, null);
        }

        public IClanChangeRoleOperation Promote(IClanDataFull clan, IClanMemberDataProvider actor, IClanMemberDataProvider target)
        {
            // A null Next means the target already holds the top role.
            if (actor == null || target == null || target.Role.Next == null)
            {
                return Invalid();
            }
            IClanRole newRole = target.Role.Next;
            // Tested before the rank rule, so the head raising the substitution always gets the
            // swap action and is never refused on rank.
            if (actor.Role.Role == ClanMemberRole.HEAD && target.Role.Role == ClanMemberRole.SUBSTITUTION)
            {
                return new Operation(ClanChangeRoleOperationResult.Success, newRole, target, _switchSubstitutionAndHead);
            }
            // Example: with the actor at rank 3, a target at rank 1 moves to rank 2 and passes;
            // one at rank 2 would reach 3 and is refused.
            if (GetRank(newRole) >= GetRank(actor.Role))
            {
                return Invalid();
            }
            // Refused results still carry the role and target, so the caller can name what was
            // asked for.
            if (newRole.Role == ClanMemberRole.SUBSTITUTION && clan.Members.Any(member => member.Role.Role == ClanMemberRole.SUBSTITUTION))
            {
                return new Operation(ClanChangeRoleOperationResult.SubstitutionAlreadyExists, newRole, target, _promote);
            }
            // Only leaving SOLDIER adds a high rank, so only then is the count checked; with
            // MaxHighRanksCount 5 and five non-soldier members, the head included, the result is
            // NotEnoughPlace.
            if (target.Role.Role == ClanMemberRole.SOLDIER
                && clan.Members.Count(member => member.Role.Role != ClanMemberRole.SOLDIER) >= DataHelper.Clans.MaxHighRanksCount)
            {
                return new Operation(ClanChangeRoleOperationResult.NotEnoughPlace, newRole, target, _promote);
            }
            return new Operation(ClanChangeRoleOperationResult.Success, newRole, target, _promote);
        }

        public IClanChangeRoleOperation Demote(IClanDataFull clan, IClanMemberDataProvider actor, IClanMemberDataProvider target)
        {
            // Demotion has no count or substitution limits; the target must only sit strictly
            // below the actor and not already hold the lowest role.
            if (actor == null || target == null || target.Role.Previous == null || GetRank(target.Role) >= GetRank(actor.Role))
            {
                return Invalid();
            }
            return new Operation(ClanChangeRoleOperationResult.Success, target.Role.Previous, target, _demote);
        }

        /// <summary>
        /// The number of ranks below this one.
        /// </summary>
        public static int GetRank(IClanRole role)
        {
            // Counts the steps down the Previous chain: the lowest role gives 0, the one above it
            // 1.
            int rank = 0;
            for (IClanRole lower = role.Previous; lower != null; lower = lower.Previous)
            {
                rank++;
            }
            return rank;
        }

        private class Operation : IClanChangeRoleOperation
        {
            private readonly ClanChangeRoleOperationResult _result;
            private readonly IClanRole _nextRole;
            private readonly IClanMemberDataProvider _target;
            private readonly Action<IClanMemberDataProvider> _perform;

            public Operation(ClanChangeRoleOperationResult result, IClanRole nextRole, IClanMemberDataProvider target,
                Action<IClanMemberDataProvider> perform)
            {
                _result = result;
                _nextRole = nextRole;
                _target = target;
                _perform = perform;
            }

            public ClanChangeRoleOperationResult CanBePerformed()
            {
                return _result;
            }

            public IClanRole GetNextRole()
            {
                return _nextRole;
            }

            public void Perform()
            {
                if (_result == ClanChangeRoleOperationResult.Success)
                {
                    _perform(_target);
                }
            }
        }
    }
}
