/*
 * Exposes one clan rank's permissions and display name, read straight from its settings
 * definition. The class is abstract; subclasses build it and link neighbouring ranks through
 * SetPreviousAndNext.
 */
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Clans
{
    /// <summary>
    /// A clan rank built from its settings definition; the clan's own alias, when it has one,
    /// replaces the localized default name.
    /// </summary>
    public abstract class ClanRole : IClanRole
    {
        private readonly GlobalClanSettings.Types.ClanRoleDefinition _definition;
        /// <summary>
        /// A null or empty alias means the default name is used.
        /// </summary>
        private readonly string _alias;

        protected ClanRole(GlobalClanSettings.Types.ClanRoleDefinition definition, string alias)
        {
            _definition = definition;
            _alias = alias;
        }

        /// <summary>
        /// Previous and Next stay null until a subclass calls this.
        /// </summary>
        protected void SetPreviousAndNext(IClanRole previous, IClanRole next)
        {
            Previous = previous;
            Next = next;
        }

        public ClanMemberRole Role
        {
            get { return _definition.Role; }
        }

        public string LocalizedName
        {
            // The alias is shown as given, without localization; the default name is looked up on
            // every read.
            get { return string.IsNullOrEmpty(_alias) ? Localization.Get(_definition.Name) : _alias; }
        }

        public bool HasAlias
        {
            get { return !string.IsNullOrEmpty(_alias); }
        }

        /// <summary>
        /// Editing the clan itself (its description, emblem, policy).
        /// </summary>
        public bool CanEditSquad
        {
            get { return _definition.Authorities.CanEditClan; }
        }

        public bool CanEditClanWarMap
        {
            get { return _definition.Authorities.CanEditClanWarsMap; }
        }

        public bool CanDistributeRewards
        {
            get { return _definition.Authorities.CanDistributeClanRewards; }
        }

        /// <summary>
        /// The full authority set, for permissions without their own property, such as
        /// CanInviteAndAcceptNewMembers used by the clan checks.
        /// </summary>
        public GlobalClanSettings.Types.RoleAuthorities Authorities
        {
            get { return _definition.Authorities; }
        }

        public IClanRole Previous { get; private set; }

        public IClanRole Next { get; private set; }
    }
}
