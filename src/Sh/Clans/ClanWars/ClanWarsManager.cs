using System;
using Sh.Clans.ClanWars.MapInfo;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.UnityUI.Dialogs.ClanWars;

namespace Sh.Clans.ClanWars
{
    /// <summary>
    /// Notifications of the clan wars state.
    /// </summary>
    public class ClanWarsEvents
    {
        public event Action ShortClanWarStateChanged;

        public event Action CommandToServerSentOrReceived;

        public void CallShortClanWarStateChanged()
        {
            ShortClanWarStateChanged?.Invoke();
        }

        public void CallCommandToServerSentOrReceived()
        {
            CommandToServerSentOrReceived?.Invoke();
        }
    }

    /// <summary>
    /// The clan wars as the clan war dialog and its pages read them.
    /// </summary>
    public interface IClanWarsManager
    {
        ClanWarsEvents Events { get; }

        ShortClanWarInfo ShortInfo { get; }

        int ClanMemberWaitingTime { get; }

        string CantStartReasonLocalizedText { get; }

        bool IsClanWarsEnabledOnServer();

        bool PlayerHasRightsToChangeClanWar();

        bool ClanWarCanBeStarted();

        bool ClanWarCanBeManaged();

        bool PlayerHasRightsToEditMap();

        void TryOpenMainUi(bool highlightChestButton);
    }

    /// <summary>
    /// The player's clan wars: the short state the server pushes, the maps of this and past wars,
    /// and the rights of the player's role. A member must have been in the clan for
    /// MinMembershipTime before taking part.
    /// </summary>
    public class ClanWarsManager : IClanWarsManager
    {
        private readonly ClanManager _clanManager;

        public ClanWarsManager(ClanManager clanManager)
        {
            _clanManager = clanManager;
            Events = new ClanWarsEvents();
            ShortInfo = new ShortClanWarInfo();
            Maps = new ClanWarMapsCache();
        }

        public ClanWarsEvents Events { get; private set; }

        public ShortClanWarInfo ShortInfo { get; private set; }

        public ClanWarMapsCache Maps { get; private set; }

        /// <summary>
        /// A null state (no clan war data) resets the short info.
        /// </summary>
        public void SetShortState(ShortClanWarState state)
        {
            if (state == null)
            {
                ShortInfo.Reset();
                Events.CallShortClanWarStateChanged();
                return;
            }
            bool changed;
            ShortInfo.Refresh(state, out changed);
            if (changed)
            {
                Events.CallShortClanWarStateChanged();
            }
        }

        public void PlayerLeavesClan()
        {
            ShortInfo.Reset();
            Maps.Dispose();
            Events.CallShortClanWarStateChanged();
        }

        /// <summary>
        /// Another member started or cancelled a search: the short state is asked for again.
        /// </summary>
        public void ClanEventAboutStateWasReceived()
        {
            ClanWarsCommands.RequestShortClanWarState();
        }

        public void TryOpenMainUi(bool highlightChestButton)
        {
            if (!_clanManager.IsPlayerInClan())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ClanWars.Warning.NoClan"));
                return;
            }
            Main.Instance.GuiManager.ShowDialog<ClanWarDialog>().Init(this, highlightChestButton);
        }

        /// <summary>
        /// Seconds until the player has been a member for MinMembershipTime; 0 when they may take
        /// part.
        /// </summary>
        public int ClanMemberWaitingTime
        {
            get
            {
                if (!_clanManager.IsPlayerInClan())
                {
                    return 0;
                }
                IClanMemberDataProvider member = _clanManager.GetPlayerClan().GetMember(Game.Id);
                if (member == null)
                {
                    return 0;
                }
                return Math.Max(0, member.JoinTime + DataHelper.ClanWars.MinMembershipTime - GameTime.ServerTime);
            }
        }

        public string CantStartReasonLocalizedText
        {
            get
            {
                if (!_clanManager.IsPlayerInClan())
                {
                    return Localization.Get("LID.ClanWars.Warning.NoClan");
                }
                if (!IsClanWarsEnabledOnServer())
                {
                    return Localization.Get("LID.ClanWars.Warning.ClanWarsDisabled");
                }
                return Localization.Get("LID.ClanWars.Warning.NotEnoughRights");
            }
        }

        public bool IsClanWarsEnabledOnServer()
        {
            return ShortInfo.IsClanWarsEnabledOnServer();
        }

        public bool ClanWarCanBeManaged()
        {
            return ShortInfo.ClanWarCanBeManaged();
        }

        public bool ClanWarCanBeStarted()
        {
            return _clanManager.IsPlayerInClan() && ShortInfo.ClanWarCanBeStarted();
        }

        public bool PlayerHasRightsToChangeClanWar()
        {
            return _clanManager.IsPlayerInClan() && _clanManager.GetPlayerRole().Authorities.CanStartAndCancelClanWars;
        }

        public bool PlayerHasRightsToEditMap()
        {
            return _clanManager.IsPlayerInClan() && _clanManager.GetPlayerRole().CanEditClanWarMap;
        }

        public void Dispose()
        {
            Maps.Dispose();
        }
    }
}
