/*
 * Keeps the client-side picture of the player's clan and carries out clan operations against the
 * server. Most user actions follow one pattern: ask _checks whether the action is allowed, call
 * Lock, send a ClanCommands request with a callback, then in the callback call Unlock and turn the
 * result code into a toast or an error window. Server pushes such as ProcessPlayerClanResponse
 * rebuild _playerClan and _playerAsClanMember, then notify listeners through _eventDispatcher.
 * Membership is decided only by _playerAsClanMember being non-null. A coroutine started in the
 * constructor ticks clan events and donations once per second until Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Checkers;
using Sh.Clans.ClanResource;
using Sh.Clans.ClanWars;
using Sh.Clans.Events;
using Sh.LocationState;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using Sh.Tutorial;
using Sh.Units;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
using Log = Sh.Utils.Log;

namespace Sh.Clans
{
    /// <summary>
    /// Owns the clan sub-systems (events, donations, wars, resources, role operations) and passes
    /// itself to each, so they call back into this manager for checks, locking and player clan
    /// data.
    /// </summary>
    public class ClanManager : IClanManager
    {
        /// <summary>
        /// Set by Lock before most requests and cleared by Unlock in their response handlers;
        /// IsLocked exposes it. It is a plain flag, not a counter.
        /// </summary>
        private bool _locked;

        /// <summary>
        /// Null means the player is not in a clan; IsPlayerInClan tests exactly this. Clearing it
        /// is what makes the manager report "no clan", even though _playerClan keeps its last
        /// object.
        /// </summary>
        private PlayerAsClanMember _playerAsClanMember;

        private readonly ClanEventsDispatcher.MutableClanEventsDispatcher _eventDispatcher;

        /// <summary>
        /// Created by the first UpdatePlayerClan and updated in place afterwards. It is not cleared
        /// when the player leaves, so public access goes through GetPlayerClanSafe or
        /// GetMutablePlayerClan, which check membership first.
        /// </summary>
        private ClanDataFull _playerClan;
        private readonly ClanEvents _events;

        public ClanEventsDispatcher EventDispatcher => _eventDispatcher;

        /// <summary>
        /// Reload dialog currently on screen; ShowErrorWindow checks it so a second error window is
        /// not stacked on top of one that is still open.
        /// </summary>
        private SimpleDialog _errorMessage;
        private readonly IClanChangeRoleOperationFactory _roleOperations;
        private readonly ClanManagerChecks _checks;
        private readonly ClanDonateSystem _donateSystem;

        /// <summary>
        /// Besides being the handle for StopCoroutine, this field is the loop condition in Update;
        /// Dispose sets it to null so the loop ends.
        /// </summary>
        private IEnumerator _updateCoroutine;
        private readonly ClanManagerCrossLocationState _crossLocationState;
        /// <summary>
        /// Mirrors the last value raised through DuelExistenceChanged; IsDuelInitiated only trusts
        /// it while the player is in a clan.
        /// </summary>
        private bool _lastKnownDuelExistenceState;
        private readonly ClanWarsManager _clanWars;
        private readonly ClanResourceManager _resourceManager;

        /// <summary>
        /// Local copy of the clan message of the day. LeaveClan and a removal confirmed by the
        /// server null it; SetMessageOfTheDayFromEvent replaces it.
        /// </summary>
        private string _messageOfTheDay;
        /// <summary>
        /// Remembers whether the pending TrySendClanMessageOfTheDay call sent an empty message, so
        /// the response handler knows to clear the local copy.
        /// </summary>
        private bool _removeMessageOfTheDay;
        /// <summary>
        /// Server time at which the current message was created; ShouldShowMessageOfTheDay compares
        /// it with the saved hide time.
        /// </summary>
        private int _messageOfTheDayCreationTime;

        /// <summary>
        /// The enumerator is stored in _updateCoroutine before StartCoroutine runs it, so the while
        /// condition in Update sees a non-null value. The two event subscriptions made here are
        /// removed in Dispose.
        /// </summary>
        public ClanManager()
        {
            _eventDispatcher = new ClanEventsDispatcher.MutableClanEventsDispatcher(this);
            _events = new ClanEvents(this);
            _roleOperations = GetOperationsFactory();
            _checks = new ClanManagerChecks(this);
            _donateSystem = new ClanDonateSystem(this);
            _updateCoroutine = Update();
            Main.Instance.StartCoroutine(_updateCoroutine);
            _crossLocationState = new ClanManagerCrossLocationState();
            _eventDispatcher.DuelExistenceChanged += ChangeDuelExistenceState;
            _events.EventsRemoved += ProcessEventsRemoved;
            _clanWars = new ClanWarsManager(this);
            _resourceManager = new ClanResourceManager(this);
        }

        /// <summary>
        /// All three callbacks end in SetMemberRole, so every role change built by the factory gets
        /// the same rights check, lock and response handling. The first callback moves the member
        /// to Role.Previous, the second to Role.Next.
        /// </summary>
        private IClanChangeRoleOperationFactory GetOperationsFactory()
        {
            return new ClanChangeRoleOperationFactory(
                // demote to head 
                member => SetMemberRole(member, member.Role.Previous),
                // promote/demote normal member
                member => SetMemberRole(member, member.Role.Next),
                // switch substitution<->head
                SwitchSubstitutionAndHead
            );
        }

        public ClanWars.IClanWarsManager ClanWars => _clanWars;

        #region IClanManager interface

        public bool IsPlayerInClan()
        {
            return _playerAsClanMember != null;
        }

        public bool HasClanRoom()
        {
            return GetClanRoomArticle() != null;
        }

        /// <summary>
        /// Reads the clan hall room from the cross-location state, not from the current location's
        /// room list.
        /// </summary>
        private Room GetClanRoomArticle()
        {
            return _crossLocationState.GetClanRoomArticle();
        }

        /// <summary>
        /// With no clan room it logs an error and returns 0 rather than throwing.
        /// </summary>
        public int GetClanRoomGrade()
        {
            if (!HasClanRoom())
            {
                Log.Logger.Error("ClanManager.GetClanRoomGrade no clan room");
                return 0;
            }

            return GetClanRoomArticle().Grade;
        }

        public IClanDataFull GetPlayerClan()
        {
            return GetMutablePlayerClan();
        }

        public bool CanTryJoinToClan(IClanData data)
        {
            return _checks.CanJoinClan(data, true);
        }

        /// <summary>
        /// Reports nothing when the player has no clan; it just returns a newly created empty clan.
        /// </summary>
        public IClanDataFull GetPlayerClanSafe()
        {
            return IsPlayerInClan() ? _playerClan : ClanDataFull.CreateEmptyFullClan();
        }

        /// <summary>
        /// Unlike GetPlayerClanSafe, this goes through _checks.AssertPlayerHasClan. When that
        /// fails, callers get an empty clan from CreateEmptyFullClan instead of _playerClan.
        /// </summary>
        private ClanDataFull GetMutablePlayerClan()
        {
            return _checks.AssertPlayerHasClan() ? _playerClan : ClanDataFull.CreateEmptyFullClan();
        }

        public IClanRole GetPlayerRole()
        {
            // Without a clan it falls back to the DefaultRole of the empty clan from
            // GetPlayerClanSafe.
            return _checks.AssertPlayerHasClan() ? _playerAsClanMember.Role : GetPlayerClanSafe().DefaultRole;
        }

        public ClanEvents GetClanEvents()
        {
            return _events;
        }

        public IClanDonateSystem GetDonateSystem()
        {
            return _donateSystem;
        }

        public IClanResourceManager GetClanResourceManager()
        {
            return _resourceManager;
        }

        /// <summary>
        /// Raises LockChanged only on a real transition. Calling Lock again while locked does
        /// nothing, so one Unlock clears the flag no matter how many Lock calls came before it.
        /// </summary>
        public void Lock()
        {
            if (_locked)
            {
                return;
            }
            _locked = true;
            _eventDispatcher.CallLockChanged();
        }

        public void Unlock()
        {
            if (!_locked)
            {
                return;
            }
            _locked = false;
            _eventDispatcher.CallLockChanged();
        }

        /// <summary>
        /// ComplexChecker receives a callback that calls CreateClan again with the same info, so
        /// the whole flow, including the CanCreateClan check, repeats from the start. The price is
        /// taken from local resources by adding its inverse before the request is sent.
        /// </summary>
        public void CreateClan(ClanInfo newInfo)
        {
            if (!_checks.CanCreateClan())
            {
                return;
            }
            ResourcesCollection price = DataHelper.Clans.GetCreateClanPrice();
            CheckerCase checker = CheckerCaseFactory.CreateForHasEnoughResources(price);
            if (!ComplexChecker.CheckAndShowDialog(checker, () => CreateClan(newInfo)))
            {
                return;
            }
            GetPlayerResources().DeltaResources(price.Invert());
            Lock();
            ClanCommands.SendCreate(newInfo, OnCreateClanResponse);
        }

        /// <summary>
        /// Unlock runs after every outcome. On success only a toast is shown; this handler does not
        /// change any clan state.
        /// </summary>
        private void OnCreateClanResponse(ClanOperationResult result)
        {
            switch (result.Result)
            {
                case ClanOperationResult.Types.Type.SUCCESS:
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.CreateSuccess"));
                    break;

                case ClanOperationResult.Types.Type.PLAYER_ALREADY_AT_ANOTHER_CLAN:
                    ShowErrorWindow(Localization.Get("LID.Clans.Error.PlayerIsAlreadyInAnotherClan"));
                    break;

                default:
                    ShowErrorWindow();
                    break;
            }
            Unlock();
        }

        /// <summary>
        /// The edit is applied to the local clan before sending. The request carries the clan proto
        /// with newInfo applied on top, not newInfo alone.
        /// </summary>
        public void EditClan(EditClanInfo newInfo)
        {
            if (!_checks.CanEditClan())
            {
                return;
            }

            GetMutablePlayerClan().Edit(newInfo);
            Lock();
            ClanCommands.SendEdit(newInfo.ApplyTo(GetMutablePlayerClan().AsProto()),
                result => OnEditResult(result, newInfo));
        }

        /// <summary>
        /// Membership is checked again on success because the player may have left the clan while
        /// the request was in flight. The edit is then applied a second time and ClanDataChanged is
        /// raised.
        /// </summary>
        private void OnEditResult(ClanOperationResult result, EditClanInfo newInfo)
        {
            Unlock();
            switch (result.Result)
            {
                case ClanOperationResult.Types.Type.SUCCESS:
                    if (IsPlayerInClan())
                    {
                        GetMutablePlayerClan().Edit(newInfo);
                        _eventDispatcher.CallClanDataChanged(GetPlayerClan());
                    }
                    break;
                default:
                    ShowErrorWindow();
                    break;
            }
        }

        /// <summary>
        /// All local state is cleared before the request is sent, and without Lock. Membership is
        /// nulled before the dispatcher events fire, so listeners already see IsPlayerInClan() as
        /// false. The saved hide time is reset to 0, so in ShouldShowMessageOfTheDay any later
        /// message with a positive creation time wins the hideTime &lt; creation check.
        /// </summary>
        public void LeaveClan()
        {
            if (!_checks.CanLeaveClan())
            {
                return;
            }
            ClanDataFull clan = GetMutablePlayerClan();
            clan.RemoveMember(Game.Id);
            _messageOfTheDay = null;
            _playerAsClanMember = null;
            _events.LeaveClan();
            _clanWars.PlayerLeavesClan();
            _eventDispatcher.CallPlayerEntersOrLeavesClan();
            _eventDispatcher.CallClanDataChanged(clan);
            SharedData.AccountDependent.SaveInt("hideMessageOfTheDayTime", 0);
            ClanCommands.SendLeave(clan.Id, OnLeaveClanResponse);
        }

        /// <summary>
        /// Only PLAYER_ALREADY_AT_ANOTHER_CLAN is reported; every other result, success included,
        /// is ignored because local state was already cleared in LeaveClan.
        /// </summary>
        private void OnLeaveClanResponse(ClanOperationResult result)
        {
            switch (result.Result)
            {
                case ClanOperationResult.Types.Type.PLAYER_ALREADY_AT_ANOTHER_CLAN:
                    ShowErrorWindow();
                    break;
            }
        }

        /// <summary>
        /// Only OPEN and BY_REQUEST send a request and lock. PRIVATE shows a toast and an unknown
        /// policy logs an error, and neither touches the lock.
        /// </summary>
        public void TryJoinClan(IClanData clanData)
        {
            if (!_checks.CanJoinClan(clanData, false))
            {
                return;
            }

            switch (clanData.InvitePolicy)
            {
                case ClanInvitePolicy.OPEN:
                    Lock();
                    ClanCommands.SendJoin(clanData.Id, result => OnJoinOrJoinRequestClanResponse(result, false));
                    break;

                case ClanInvitePolicy.BY_REQUEST:
                    Lock();
                    ClanCommands.SendJoinRequest(clanData.Id, result => OnJoinOrJoinRequestClanResponse(result, true));
                    break;

                case ClanInvitePolicy.PRIVATE:
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Join.ClanIsPrivate"));
                    break;

                default:
                    Log.Logger.Error("JoinClan unknown invite policy " + clanData.InvitePolicy);
                    break;
            }
        }

        /// <summary>
        /// Shared by direct joins and join requests. isJoinRequest only decides whether success
        /// shows "request sent". Unlock runs after every branch.
        /// </summary>
        private void OnJoinOrJoinRequestClanResponse(ClanOperationResult result, bool isJoinRequest)
        {
            switch (result.Result)
            {
                case ClanOperationResult.Types.Type.SUCCESS:
                    if (isJoinRequest)
                    {
                        Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Join.RequestSent"));
                    }
                    break;

                case ClanOperationResult.Types.Type.PLAYER_ALREADY_AT_ANOTHER_CLAN:
                    ShowErrorLid("LID.Clans.Error.PlayerIsAlreadyInAnotherClan");
                    break;

                case ClanOperationResult.Types.Type.CLAN_NOT_FOUND:
                    ShowErrorLid("LID.Clans.Error.ClanNotFound");
                    break;

                case ClanOperationResult.Types.Type.NOT_ENOUGH_RATING_TO_JOIN:
                    ShowErrorLid("LID.Clans.Error.NotEnoughRatingToJoin");
                    break;

                case ClanOperationResult.Types.Type.THE_CLAN_IS_FULL:
                    ShowErrorLid("LID.Clans.Error.TargetClanIsFull");
                    break;

                case ClanOperationResult.Types.Type.THE_INVITE_POLICY_FAILED:
                    ShowErrorLid("LID.Clans.Error.TargetClanIsClosed");
                    break;

                case ClanOperationResult.Types.Type.MAX_JOIN_REQUESTS_COUNT_WAS_REACHED:
                    ShowErrorLid("LID.Clans.Error.MaxJoinRequestsInClan");
                    break;

                case ClanOperationResult.Types.Type.YOUR_JOIN_REQUEST_ALREDY_EXISTS:
                    ShowErrorLid("LID.Clans.Error.AlreadyHasJoinRequest");
                    break;
                case ClanOperationResult.Types.Type.BANNED_FROM_CLAN:
                    // The remaining ban is the ban end minus the current server time, in seconds.
                    // For example, end 10000 and server time 9400 give 600 seconds, which
                    // DateUtils.FormatSeconds formats for the message.
                    ClanOperationResult.Types.BannedFromClanExtension extension =
                        result.GetExtension(ClanOperationResult.Types.BannedFromClanExtension.Ext);
                    int endTime = extension.ClanBanEndTime;
                    SimpleDialog dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
                    dialog.InitOkDialog(Localization.Get("LID.Attention"),
                        Localization.Get("LID.Clans.Error.BannedFromClan", DateUtils.FormatSeconds(endTime - GameTime.ServerTime)), Localization.Get("LID.Ok"));
                    break;
                case ClanOperationResult.Types.Type.PLAYER_HAS_NOT_CLAN_HALL:
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Warning.BuildClanRoomFirst"));
                    break;
                default:
                    ShowErrorWindow();
                    break;
            }
            Unlock();
        }

        /// <summary>
        /// The chat senders below share this shape: a CanSendChatMessage gate, then a send with no
        /// callback and no lock. They differ only in the attached payload.
        /// </summary>
        public void TrySendChatMessage(string text)
        {
            if (!_checks.CanSendChatMessage())
            {
                return;
            }
            ClanCommands.SendChatMessage(text);
        }

        public void TrySendReplayChatMessage(long replayId, string text, CopiedLocationChanges copiedLocationChanges)
        {
            if (!_checks.CanSendChatMessage())
            {
                return;
            }

            ClanCommands.SendReplayChatMessage(replayId, text, copiedLocationChanges);
        }

        public void TrySendEquipmentChatMessage(EquipmentEntry entry, string text)
        {
            if(!_checks.CanSendChatMessage())
            {
                return;
            }

            ClanCommands.SendEquipmentChatMessage(entry, text);
        }

        public void TrySendEquipmentViewChatMessage(int equipmentViewId, string text)
        {
            if (!_checks.CanSendChatMessage())
            {
                return;
            }

            ClanCommands.SendEquipmentViewChatMessage(equipmentViewId, text);
        }

        public void TrySendRuneChatMessage(int runeId, string text)
        {
            if (!_checks.CanSendChatMessage())
            {
                return;
            }
            
            ClanCommands.SendRuneChatMessage(runeId, text);
        }
        
        public void TrySendGemstoneChatMessage(GemstoneEntry gemstone, string text)
        {
            if (!_checks.CanSendChatMessage())
            {
                return;
            }

            ClanCommands.SendGemstoneChatMessage(gemstone, text);
        }

        public void TrySendResourceChatMessage(ResourceType resource, int count, string text)
        {
            if (!_checks.CanSendChatMessage())
            {
                return;
            }
            ClanCommands.SendResourceChatMessage(resource, count, text);
        }
        
        public void TrySendCraftPieceChatMessage(CraftPiece craftPiece, int count, string text)
        {
            if (!_checks.CanSendChatMessage())
            {
                return;
            }
            ClanCommands.SendCraftPieceChatMessage(craftPiece, count, text);
        }

        /// <summary>
        /// Only the rights check runs here; the kicked member leaves the local clan data only
        /// through later server data, not in this method.
        /// </summary>
        public void KickFromClan(int characterId)
        {
            if (!_checks.CanKickFromClan(characterId))
            {
                return;
            }
            Lock();
            ClanCommands.SendKick(characterId, OnKickResponse);
        }

        /// <summary>
        /// Unlock comes first, so the lock is released on every path. COULD_NOT_FIND_PLAYER is
        /// deliberately silent.
        /// </summary>
        private void OnKickResponse(ClanOperationResult response)
        {
            Unlock();
            if (response.Result == ClanOperationResult.Types.Type.SUCCESS)
            {
                // nothing
                return;
            }

            switch (response.Result)
            {
                case ClanOperationResult.Types.Type.COULD_NOT_FIND_PLAYER:
                    // do not show anything. player could be already kicked
                    break;
                case ClanOperationResult.Types.Type.NOT_ENOUGH_RIGHTS:
                    ShowErrorLid("LID.Clans.Error.NotEnoughRights");
                    break;
                default:
                    ShowErrorWindow();
                    break;
            }
        }

        /// <summary>
        /// A failed check returns the factory's Invalid operation rather than null, so callers
        /// always receive an operation object. The acting player and the target are both looked up
        /// in the player's clan.
        /// </summary>
        public IClanChangeRoleOperation CreatePromoteOperation(int targetId)
        {
            if (!_checks.CanPromote(targetId))
            {
                return _roleOperations.Invalid();
            }
            IClanDataFull clan = GetPlayerClan();
            return _roleOperations.Promote(clan, clan.GetMember(Game.Id), clan.GetMember(targetId));
        }

        public IClanChangeRoleOperation CreateDemoteOperation(int targetId)
        {
            if (!_checks.CanDemote(targetId))
            {
                return _roleOperations.Invalid();
            }
            IClanDataFull clan = GetPlayerClan();
            return _roleOperations.Demote(clan, clan.GetMember(Game.Id), clan.GetMember(targetId));
        }

        /// <summary>
        /// Moves the substitution one step up, to Role.Next, through the normal SetMemberRole path.
        /// </summary>
        private void SwitchSubstitutionAndHead(IClanMemberDataProvider substitution)
        {
            SetMemberRole(substitution, substitution.Role.Next);
        }

        /// <summary>
        /// The member's current role is sent with the new one; OnChangeRoleResponse turns
        /// THE_EXPECTED_ROLE_WAS_CHANGED into a "role changed" message.
        /// </summary>
        private void SetMemberRole(IClanMemberDataProvider member, IClanRole newRole)
        {
            if (!_checks.CanSetMemberRole(member.GameId))
            {
                return;
            }
            Lock();
            ClanCommands.SendChangeRole(member.GameId, member.Role, newRole, OnChangeRoleResponse);
        }

        /// <summary>
        /// Unlike the kick handler, NOT_ENOUGH_RIGHTS here opens the reload error window instead of
        /// a toast.
        /// </summary>
        private void OnChangeRoleResponse(ClanOperationResult result)
        {
            Unlock();
            if (result.Result == ClanOperationResult.Types.Type.SUCCESS)
            {
                // nothing
                return;
            }

            switch (result.Result)
            {
                case ClanOperationResult.Types.Type.COULD_NOT_FIND_PLAYER:
                    ShowErrorLid("LID.Clans.Error.NoSuchPlayer");
                    break;
                case ClanOperationResult.Types.Type.THE_EXPECTED_ROLE_WAS_CHANGED:
                    ShowErrorLid("LID.Clans.Error.TargetPlayerRoleChanged");
                    break;
                case ClanOperationResult.Types.Type.NOT_ENOUGH_RIGHTS:
                    ShowErrorWindow(Localization.Get("LID.Clans.Error.NotEnoughRights"));
                    break;
                default:
                    ShowErrorWindow();
                    break;
            }
        }

        /// <summary>
        /// Accept and reject share OnAcceptOrDeclineJoinRequestResult, which unlocks after every
        /// result.
        /// </summary>
        public void AcceptJoinRequest(int characterId)
        {
            if (!_checks.CanAcceptJoinRequest())
            {
                return;
            }
            Lock();
            ClanCommands.SendAcceptJoinRequest(characterId, OnAcceptOrDeclineJoinRequestResult);
        }

        public void RejectJoinRequest(int characterId)
        {
            if (!_checks.CanRejectJoinRequest())
            {
                return;
            }
            Lock();
            ClanCommands.SendDeclineJoinRequest(characterId, OnAcceptOrDeclineJoinRequestResult);
        }

        /// <summary>
        /// SUCCESS does nothing locally; the membership change is not applied in this handler.
        /// </summary>
        private void OnAcceptOrDeclineJoinRequestResult(ClanOperationResult result)
        {
            switch (result.Result)
            {
                case ClanOperationResult.Types.Type.SUCCESS:
                    // nothing
                    break;

                case ClanOperationResult.Types.Type.NOT_ENOUGH_RIGHTS:
                    ShowErrorLid("LID.Clans.Error.NotEnoughRights");
                    break;

                case ClanOperationResult.Types.Type.THE_CLAN_IS_FULL:
                    ShowErrorLid("LID.Clans.Error.ClanIsFullOnJoin");
                    break;

                case ClanOperationResult.Types.Type.THE_JOIN_REQUEST_NOT_FOUND:
                    ShowErrorLid("LID.Clans.Error.JoinRequestNotFound");
                    break;

                case ClanOperationResult.Types.Type.PLAYER_ALREADY_AT_ANOTHER_CLAN:
                    ShowErrorLid("LID.Clans.Error.TargetPlayerIsAlreadyInAnotherClan");
                    break;

                case ClanOperationResult.Types.Type.COULD_NOT_FIND_PLAYER:
                    ShowErrorLid("LID.Clans.Error.NoSuchPlayer");
                    break;

                default:
                    ShowErrorWindow();
                    break;
            }
            Unlock();
        }

        /// <summary>
        /// Runs no rights check and does not lock; OnInviteResponse correspondingly never unlocks.
        /// </summary>
        public void InviteToClan(int characterId)
        {
            ClanCommands.InviteToClan(characterId, OnInviteResponse);
        }

        public void AcceptInviteToClan(int clanId)
        {
            if (!_checks.CanAcceptInviteToClan())
            {
                return;
            }
            Lock();
            ClanCommands.SendAcceptInviteRequest(clanId, result => OnAcceptInviteResult(result, clanId));
        }

        /// <summary>
        /// The invite notification is removed on success and when the clan or invite no longer
        /// exists. It is kept for a full clan or an existing membership, so the player can still
        /// act on it later.
        /// </summary>
        private void OnAcceptInviteResult(ClanOperationResult result, int clanId)
        {
            Unlock();
            switch (result.Result)
            {
                case ClanOperationResult.Types.Type.SUCCESS:
                    Main.Instance.Session.Notifications.RemoveInviteToClanNotifications(clanId);
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Invite.AcceptInviteSuccess"));
                    break;

                case ClanOperationResult.Types.Type.CLAN_NOT_FOUND:
                    Main.Instance.Session.Notifications.RemoveInviteToClanNotifications(clanId);
                    ShowErrorLid("LID.Clans.Error.ClanNotFound");
                    break;

                case ClanOperationResult.Types.Type.THE_CLAN_IS_FULL:
                    ShowErrorLid("LID.Clans.Error.TargetClanIsFull");
                    break;

                case ClanOperationResult.Types.Type.PLAYER_ALREADY_AT_ANOTHER_CLAN:
                    ShowErrorLid("LID.Clans.Error.PlayerIsAlreadyInAnotherClan");
                    break;

                case ClanOperationResult.Types.Type.THE_INVITE_NOT_FOUND:
                    Main.Instance.Session.Notifications.RemoveInviteToClanNotifications(clanId);
                    ShowErrorLid("LID.Clans.Error.InviteRequestNotFound");
                    break;

                default:
                    ShowErrorWindow();
                    break;
            }
        }

        /// <summary>
        /// Sent without a callback; the notification is removed at once, without waiting for the
        /// server.
        /// </summary>
        public void DeclineInviteToClan(int clanId)
        {
            ClanCommands.SendDeclineInviteRequest(clanId);
            Main.Instance.Session.Notifications.RemoveInviteToClanNotifications(clanId);
        }

        /// <summary>
        /// Location state is reset to the default state and dialogs are closed before the tutorial
        /// is built. If no shop good offers a clan hall, the method returns after those steps have
        /// already run.
        /// </summary>
        public void StartNavigationToRoomConstruction()
        {
            if (HasClanRoom())
            {
                Log.Logger.Error("ClanManager.StartNavigationToRoomConstruction already has room");
                return;
            }

            if (Game.IsNotOurNormalLocation())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Warning.ReturnToYourCastleFirst"));
                return;
            }

            Game.Instance.Location.StateManager.SetState(MainStateDefault.Instance);
            RoomBase room = Game.Instance.Location.Rooms.GetRoomByType(Room.Types.Type.CLAN_HALL);
            Main.Instance.GuiManager.CloseActiveDialogs();

            TutorialStepBuilder stepBuilder = TutorialStepBuilder.Create();
            // A CLAN_HALL room can exist in the location even when HasClanRoom is false, because
            // HasClanRoom reads the cross-location state. In that case the step points an arrow at
            // that room instead of opening the shop.
            if (room != null)
            {
                stepBuilder.AddActionShowArrowOnRoom(room.Id);
            }
            else
            {
                IShopGoodEntity shopGoodEntity = DataHelper.Shop.GetShopGoodWithRoomType(Room.Types.Type.CLAN_HALL);
                if (shopGoodEntity == null)
                {
                    Log.Logger.Error("ClanManager.StartNavigationToRoomConstruction no shop good with clan hall");
                    return;
                }
                stepBuilder.AddActionBuyShopGood(shopGoodEntity, false);
            }
            Main.Instance.Session.Tutorial.ScheduleSubtutorial(stepBuilder.Build());
        }

        /// <summary>
        /// Used as the callback for duel requests and releases the lock first. SUCCESS reaches the
        /// default branch, where ProcessOperationResultResponse only logs non-success results, so
        /// success is silent.
        /// </summary>
        internal void OnDuelOperationResult(ClanOperationResult result)
        {
            Unlock();
            switch (result.Result)
            {
                case ClanOperationResult.Types.Type.DUEL_BID_ALREADY_ACCEPTED:
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Duel.Error.Already.Accepted"));
                    break;
                case ClanOperationResult.Types.Type.DUEL_BID_ALREADY_EXISTS:
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Duel.Error.Already.Exists"));
                    break;
                case ClanOperationResult.Types.Type.DUEL_BID_NOT_FOUND:
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Duel.Error.Not.Found"));
                    break;
                default:
                    ProcessOperationResultResponse(result);
                    break;
            }
        }

        private void ChangeDuelExistenceState(bool exists)
        {
            _lastKnownDuelExistenceState = exists;
        }

        /// <summary>
        /// The cached duel flag counts only while the player is in a clan.
        /// </summary>
        public bool IsDuelInitiated()
        {
            return IsPlayerInClan() && _lastKnownDuelExistenceState;
        }

        /// <summary>
        /// Outside the player's own normal location the worker check is skipped and the method
        /// returns true; otherwise the barracks must have at least one worker.
        /// </summary>
        private static bool CanGoToDuelByWorkersCount()
        {
            return Game.IsNotOurNormalLocation() ||
                   Game.Instance.Location.Rooms.GetRoomByType(Room.Types.Type.BARRACKS).GetWorkers().Any();
        }

        /// <summary>
        /// Each early exit raises DuelExistenceChanged(false). Through the constructor's
        /// subscription this also sets _lastKnownDuelExistenceState to false, so a duplicate
        /// initiation clears the cached flag.
        /// </summary>
        public void InitiateDuel()
        {
            if (IsDuelInitiated())
            {
                Log.Logger.Error("ClanManager.InitiateDuel duel already initiated");
                _eventDispatcher.CallDuelExistenceChanged(false);
                return;
            }

            if (!CanGoToDuelByWorkersCount())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Barracks.GoToBattleFailed.NoWorkers"),
                    ColorUtils.Warning);
                _eventDispatcher.CallDuelExistenceChanged(false);
                return;
            }

            Lock();
            ClanCommands.SendInitiateDuel(OnDuelOperationResult);
        }

        public void CancelDuel()
        {
            if (!IsDuelInitiated())
            {
                Log.Logger.Error("ClanManager.InitiateDuel duel not initiated");
                return;
            }

            Lock();
            ClanCommands.SendCancelDuel(OnDuelOperationResult);
        }

        /// <summary>
        /// Two callbacks are passed: duel info goes to ShowDuelInfo and failures go to
        /// OnDuelOperationResult. Both start with Unlock.
        /// </summary>
        public void AcceptDuel(long eventId, int initiatorId)
        {
            Lock();
            ClanCommands.SendGetDuelInfo(eventId, initiatorId, ShowDuelInfo, OnDuelOperationResult);
        }

        /// <summary>
        /// Workers are checked again when the dialog is confirmed, not when it opens, because the
        /// barracks can change while the dialog is open.
        /// </summary>
        private void ShowDuelInfo(DuelBidInfoResponse response, long eventId, int initiatorId)
        {
            Unlock();
            TravelInfoDialog dialog = Main.Instance.GuiManager.ShowDialog<TravelInfoDialog>();
            dialog.InitDuel(response, () =>
            {
                if (CanGoToDuelByWorkersCount())
                {
                    Main.Instance.SceneController.StartGoToBattle(
                        LoadingTasksFactory.CreateGoToDuelBattleTask(this, eventId, initiatorId));
                }
                else
                {
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Barracks.GoToBattleFailed.NoWorkers"),
                        ColorUtils.Warning);
                }
            });
        }

        /// <summary>
        /// PLAYER_HAS_NOT_CLAN and CLAN_NOT_FOUND both mean "you are not in a clan" to the inviter.
        /// </summary>
        private void OnInviteResponse(ClanOperationResult result)
        {
            switch (result.Result)
            {
                case ClanOperationResult.Types.Type.SUCCESS:
                    Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clans.Invite.RequestSent"));
                    break;

                case ClanOperationResult.Types.Type.PLAYER_HAS_NOT_CLAN:
                    ShowErrorLid("LID.Clans.Error.YouAreNotInClan");
                    break;

                case ClanOperationResult.Types.Type.CLAN_NOT_FOUND:
                    ShowErrorLid("LID.Clans.Error.YouAreNotInClan");
                    break;

                case ClanOperationResult.Types.Type.PLAYER_ALREADY_IN_THIS_CLAN:
                    ShowErrorLid("LID.Clans.Error.TargetPlayerIsAlreadyInAnotherClan");
                    break;

                case ClanOperationResult.Types.Type.MAX_INVITES_TO_CLAN_WAS_EXCEEDED:
                    ShowErrorLid("LID.Clans.Invite.PlayerHasMaxInvitesToClan");
                    break;

                case ClanOperationResult.Types.Type.THE_INVITE_ALREADY_EXISTS:
                    ShowErrorLid("LID.Clans.Error.InviteAlreadyExists");
                    break;

                case ClanOperationResult.Types.Type.NOT_ENOUGH_RIGHTS:
                    ShowErrorWindow(Localization.Get("LID.Clans.Error.NotEnoughRights"));
                    break;

                default:
                    ShowErrorWindow();
                    break;
            }
        }

        public bool ShouldShowMessageOfTheDay()
        {
            if (string.IsNullOrEmpty(_messageOfTheDay))
            {
                return false;
            }
            // The hide time is the server time saved when the player dismissed the message; 0
            // means nothing has been dismissed or the player left a clan.
            int hideTime = SharedData.AccountDependent.LoadInt("hideMessageOfTheDayTime", 0);
            // if we've already seen newer message
            if (hideTime < _messageOfTheDayCreationTime)
            {
                return true;
            }
            // The message returns after the refresh period. For example, with hide time 6000,
            // creation time 5000 and a refresh of 86400, it shows again once server time reaches
            // 92400.
            int timeOffset = GameTime.ServerTime - hideTime;
            return timeOffset >= DataHelper.GlobalSettings.TimeToRefreshDailyClanMessage;
        }
        #endregion

        #region Responses
        /// <summary>
        /// Only logs a warning for non-success results; it shows nothing to the player.
        /// </summary>
        public void ProcessOperationResultResponse(ClanOperationResult response)
        {
            if (response.Result != ClanOperationResult.Types.Type.SUCCESS)
            {
                Log.Logger.Warning("ClanManager.ProcessOperationResultResponse: " + response.Result);
            }
        }

        /// <summary>
        /// UpdatePlayerClan runs before the role lookup because GetRole reads _playerClan. If the
        /// player is missing from the member list, or has no ClanMember data, the clan's default
        /// role is used. Membership is set before _events.Init, so IsPlayerInClan() is already true
        /// when the context is built. Unlock runs in both branches.
        /// </summary>
        public void ProcessPlayerClanResponse(PlayerClanResponse response)
        {
            if (response.HasClan)
            {
                UpdatePlayerClan(response.Clan, response.MembersList);
                Character player = response.MembersList.FirstOrDefault(character => character.Id == Game.Id);
                if (player == null || !player.HasClanMember)
                {
                    Log.Logger.Error("ClanManager.ProcessPlayerClanResponse no player in player clan");
                    IClanDataFull currentClan = GetPlayerClanSafe();
                    _playerAsClanMember = new PlayerAsClanMember(currentClan.DefaultRole, response.Clan.Id);
                }
                else
                {
                    _playerAsClanMember = new PlayerAsClanMember(_playerClan.GetRole(player.ClanMember.ClanMemberRole),
                        response.Clan.Id);
                }
                
                _eventDispatcher.CallClanDataChanged(_playerClan);
                _events.Init(response.Clan.Id, CreateClanEventPerformContext(), response.Events);
                _donateSystem.InitDonationInfo(response.DonationInfo);
                _clanWars.SetShortState(response.ClanWarState);
                _resourceManager.ProcessState(response.RewardState);
            }
            else
            {
                // _playerClan and _messageOfTheDay are left as they are; readers that guard on
                // IsPlayerInClan no longer expose them.
                _playerAsClanMember = null;
                _events.LeaveClan();
                _clanWars.PlayerLeavesClan();
                _resourceManager.Clear();
            }

            _eventDispatcher.CallPlayerEntersOrLeavesClan();
            Unlock();
        }

        /// <summary>
        /// Data for the player's own clan is merged into _playerClan. Any other clan gets a new
        /// object that is only dispatched, not stored. A response without a clan dispatches an
        /// empty clan.
        /// </summary>
        public void ProcessFullClanInfoResponse(FullClanInfoResponse response)
        {
            if (response.HasClan)
            {
                ClanDataFull clan;
                if (IsPlayerInClan() && GetPlayerClan().Id == response.Clan.Id)
                {
                    UpdatePlayerClan(response.Clan, response.MembersList);
                    clan = _playerClan;
                }
                else
                {
                    clan = new ClanDataFull(response.Clan, response.MembersList);
                }

                _eventDispatcher.CallClanDataChanged(clan);
            }
            else
            {
                _eventDispatcher.CallClanDataChanged(ClanDataFull.CreateEmptyFullClan());
            }
        }

        /// <summary>
        /// Updating the existing object in place keeps references held by listeners and event
        /// contexts pointing at current data.
        /// </summary>
        private void UpdatePlayerClan(ClanInfo clanInfo, IList<Character> members)
        {
            if (_playerClan != null)
            {
                _playerClan.Update(clanInfo, members);
            }
            else
            {
                _playerClan = new ClanDataFull(clanInfo, members);
            }
        }

        /// <summary>
        /// Clans whose MembersCount is zero or negative are dropped before the results are
        /// dispatched.
        /// </summary>
        public void ProcessSearchResult(SearchForClansResponse response)
        {
            List<IClanData> clans = new List<IClanData>();
            foreach (ClanInfo clanInfo in response.ClanList)
            {
                if (clanInfo.MembersCount <= 0)
                {
                    continue;
                }
                clans.Add(new ClanData(clanInfo));
            }

            _eventDispatcher.CallClanSearchResult(clans);
        }

        /// <summary>
        /// A new context is built on each call, holding the current clan object and the role-update
        /// callback that events use to change the player's role.
        /// </summary>
        private ClanEventPerformContext CreateClanEventPerformContext()
        {
            return new ClanEventPerformContext(this, GetMutablePlayerClan(), _eventDispatcher, _events, TryUpdatePlayerRoleAtRuntime, _resourceManager, _clanWars);
        }

        public void ProcessClanEvents(ClanEventsResponse response)
        {
            if (!IsPlayerInClan())
            {
                Log.Logger.Warning("ProcessClanEvents no clan");
                return;
            }
            _events.ProcessNewEvents(CreateClanEventPerformContext(), response.Events);
        }

        /// <summary>
        /// Each removed event is disposed with a new context. Without a clan they are left
        /// undisposed and only a warning is logged, reusing the ProcessClanEvents log text.
        /// </summary>
        private void ProcessEventsRemoved(ReadOnlyCollection<IClanEvent> removedEvents)
        {
            if (!IsPlayerInClan())
            {
                Log.Logger.Warning("ProcessClanEvents no clan");
                return;
            }
            ClanEventPerformContext context = CreateClanEventPerformContext();
            foreach (IClanEvent evt in removedEvents)
            {
                evt.Dispose(context);
            }
        }

        /// <summary>
        /// Does not check membership; it stores the message and creation time and notifies
        /// listeners.
        /// </summary>
        public void SetMessageOfTheDayFromEvent(string message, int createTime)
        {
            _messageOfTheDay = message;
            _messageOfTheDayCreationTime = createTime;
            _eventDispatcher.CallMessageOfTheDayChanged(_messageOfTheDay);
        }

        /// <summary>
        /// A new PlayerAsClanMember is created with the new role and the old clan id, not edited in
        /// place.
        /// </summary>
        private void TryUpdatePlayerRoleAtRuntime(IClanRole newRole)
        {
            if (!IsPlayerInClan())
            {
                Log.Logger.Error("TryUpdatePlayerRoleAtRuntime player is not in clan");
                return;
            }
            _playerAsClanMember = new PlayerAsClanMember(newRole, _playerAsClanMember.ClanId);
            _eventDispatcher.CallPlayerRoleChanged();
        }
        
        #endregion

        /*
         * Requests
         */
        
        public void RequestClanInfo(int id)
        {
            // Sends the request without locking and without a callback.
            ServerConnector.Instance.Send(
                new ExtendedGameRequest<ClanIdRequest>(
                    BaseRequest.Types.Type.GET_CLAN_INFO,
                    ClanIdRequest.Cmd,
                    new ClanIdRequest(id)
                ));
        }

        public void RequestSearch(string pattern)
        {
            // Over-long patterns are cut rather than rejected. For example, with a maximum of 20,
            // a 25-character pattern sends only its first 20 characters.
            if (pattern.Length > DataHelper.Clans.NameLength.Max)
            {
                Log.Logger.Warning("RequestSearch pattern is too long. trimming to max length");
                pattern = pattern.Substring(0, DataHelper.Clans.NameLength.Max);
            }
            
            ServerConnector.Instance.Send(new ExtendedGameRequest<SearchForClansRequest>(
                BaseRequest.Types.Type.SEARCH_FOR_CLANS,
                SearchForClansRequest.Cmd,
                new SearchForClansRequest(pattern)));
        }

        public void RequestSearchAppropriate()
        {
            ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.GET_CLANS_FOR_JOIN));
        }

        /// <summary>
        /// A response without a state clears the resource manager instead of leaving stale rewards
        /// in place.
        /// </summary>
        public void ProcessRewardState(ClanRewardStateResponse response)
        {
            if (response.HasState)
            {
                _resourceManager.ProcessState(response.State);
            }
            else
            {
                _resourceManager.Clear();
            }
        }

        public string GetMessageOfTheDay()
        {
            // Returns null outside a clan even when a stale message is still stored.
            return IsPlayerInClan() ? _messageOfTheDay : null;
        }

        public bool IsLocked()
        {
            return _locked;
        }

        public ClanManagerChecks Checks => _checks;

        public void ShowErrorLid(string lid)
        {
            Main.Instance.GuiManager.ShowMessage(Localization.Get(lid));
        }

        /// <summary>
        /// Takes title first but forwards it as ShowErrorWindow's second argument.
        /// </summary>
        public void ShowDefaultErrorWindow(string title, string description)
        {
            ShowErrorWindow(description, title);
        }

        /// <summary>
        /// The gameObject check lets a closed or destroyed dialog allow a new one. All activity is
        /// paused, and the dialog's only button reloads the scene; the final false argument is
        /// passed through to GuiFactory.ShowMessage.
        /// </summary>
        public void ShowErrorWindow(string description = null, string title = null)
        {
            if (_errorMessage != null && _errorMessage.gameObject != null)
            {
                return;
            }
            
            Main.Instance.PauseAllActivity();

            _errorMessage = GuiFactory.ShowMessage(title ?? Localization.Get("LID.Clans.Error.Title"),
                description ?? Localization.Get("LID.Clans.Error.DefaultDescription"),
                Localization.Get("LID.Common.Reload")
                , () => { Main.Instance.SceneController.Reload(ReloadReason.FromClanError); } //reload scene
            , false);
        }

        /// <summary>
        /// WaitForSecondsRealtime keeps the one-second tick independent of Unity's time scale. The
        /// loop ends after the field is set to null in Dispose.
        /// </summary>
        private IEnumerator Update()
        {
            while (_updateCoroutine != null)
            {
                yield return new WaitForSecondsRealtime(1);
                _events.Update();
                _donateSystem.Update();
            }
        }

        /// <summary>
        /// Runs the same events tick as the coroutine, but immediately.
        /// </summary>
        public void UpdateEventsForExpired()
        {
            _events.Update();
        }

        /// <summary>
        /// Stops the coroutine and nulls its field, disposes the owned sub-systems, and removes the
        /// two handlers added in the constructor.
        /// </summary>
        public void Dispose()
        {
            Main.Instance.StopCoroutine(_updateCoroutine);
            _clanWars.Dispose();
            _updateCoroutine = null;
            _crossLocationState.Dispose();
            _resourceManager.Dispose();
            _eventDispatcher.DuelExistenceChanged -= ChangeDuelExistenceState;
            _events.EventsRemoved -= ProcessEventsRemoved;
        }

        /// <summary>
        /// Without a location it logs and returns a new collection that is not stored anywhere, so
        /// a deduction made on it (as in CreateClan) affects only that temporary object.
        /// </summary>
        public LocationResourcesCollection GetPlayerResources()
        {
            if (!Game.LocationExists())
            {
                Log.Logger.Error("ClanMananger.GetPlayerResources no location");
                return new LocationResourcesCollection();
            }
            return Game.Instance.Location.OurResources;
        }

        /// <summary>
        /// An empty or null message means removal and is recorded in _removeMessageOfTheDay before
        /// sending. It returns false only when the rights check fails.
        /// </summary>
        public bool TrySendClanMessageOfTheDay(string message)
        {
            if (!_checks.CanSetClanMessageOfTheDay())
            {
                return false;
            }
            Lock();
            _removeMessageOfTheDay = string.IsNullOrEmpty(message);
            ClanCommands.SendClanMessageOfTheDay(message, OnSetMessageOfTheDayResponse);
            return true;
        }

        /// <summary>
        /// On success the local copy is cleared only for a removal; a non-empty message is not
        /// stored here. The removal flag is reset only on the success path, and the next send
        /// overwrites it anyway.
        /// </summary>
        private void OnSetMessageOfTheDayResponse(ClanOperationResult response)
        {
            Unlock();
            if (response.Result == ClanOperationResult.Types.Type.SUCCESS)
            {
                if (_removeMessageOfTheDay)
                {
                    _messageOfTheDay = null;
                    _eventDispatcher.CallMessageOfTheDayChanged(_messageOfTheDay);
                }

                _removeMessageOfTheDay = false;
                return;
            }
            
            switch (response.Result)
            {
                case ClanOperationResult.Types.Type.PLAYER_HAS_NOT_CLAN:
                    ShowErrorLid("LID.Clans.Error.YouAreNotInClan");
                    break;
                case ClanOperationResult.Types.Type.NOT_ENOUGH_RIGHTS:
                    ShowErrorLid("LID.Clans.Error.NotEnoughRights");
                    break;
                default:
                    ShowErrorWindow();
                    break;
            }
        }
        
        /// <summary>
        /// Taken and expired gifts are rejected locally with a toast, before any lock or request.
        /// </summary>
        public void TryGetClanGift(ClanEventClanGift data)
        {
            if (data.ClanGift.Taken)
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ClanEvent.Gift.GivenDescription"));
                return;
            }

            if (data.GiftsExpired())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Clan.GetClanGift.OnExpired"));
                return;
            }
            
            Lock();
            ClanCommands.RequestClanGift(data.ClanGift.Id, ProcessGetClanGiftOperationResult);
        }

        /// <summary>
        /// A null name is sent as the new alias; the handler is the same one TrySendNewRoleAlias
        /// uses.
        /// </summary>
        public void TryResetClanRoleAlias(IClanRole data)
        {
            Lock();
            ClanCommands.RequestChangeRoleName(data, null, ProcessRoleNameChangingOperationResult);
        }

        public void TrySendNewRoleAlias(string roleName, IClanRole data)
        {
            Lock();
            ClanCommands.RequestChangeRoleName(data, roleName, ProcessRoleNameChangingOperationResult);
        }

        private void ProcessRoleNameChangingOperationResult(ClanOperationResult result)
        {
            Unlock();
            switch (result.Result)
            {
                case ClanOperationResult.Types.Type.SUCCESS:
                    return;
                case ClanOperationResult.Types.Type.PLAYER_HAS_NOT_CLAN:
                    ShowErrorLid("LID.Clans.Error.YouAreNotInClan");
                    break;
                case ClanOperationResult.Types.Type.NOT_ENOUGH_RIGHTS:
                    ShowErrorLid("LID.Clans.Error.NotEnoughRights");
                    break;
                default:
                    ShowErrorWindow();
                    break;
            }
        }

        /// <summary>
        /// CLAN_GIFT_IS_EMPTY reuses the "expired" text that TryGetClanGift shows locally.
        /// </summary>
        private void ProcessGetClanGiftOperationResult(ClanOperationResult result)
        {
            Unlock();
            switch (result.Result)
            {
                case ClanOperationResult.Types.Type.SUCCESS:
                    GiveoutClanGift(result);
                    break;
                case ClanOperationResult.Types.Type.PLAYER_HAS_NOT_CLAN:
                    ShowErrorLid("LID.Clans.Error.YouAreNotInClan");
                    break;
                case ClanOperationResult.Types.Type.CLAN_NOT_FOUND:
                    ShowErrorLid("LID.Clans.Error.ClanNotFound");
                    break;
                case ClanOperationResult.Types.Type.CLAN_GIFT_IS_EMPTY:
                    ShowErrorLid("LID.Clan.GetClanGift.OnExpired");
                    break;
                default:
                    ShowErrorWindow();
                    break;
            }
        }

        /// <summary>
        /// All rewards are granted first. Then a diamond message is shown for each resources reward
        /// that contains diamonds, so two such rewards produce two messages.
        /// </summary>
        private void GiveoutClanGift(ClanOperationResult result)
        {
            ClanOperationResult.Types.ClanGetGiftOperationResult giftData =
                result.GetExtension(ClanOperationResult.Types.ClanGetGiftOperationResult.Ext);
            RewardsManager.GiveWithoutCheck(giftData.RewardsList);

            foreach (Reward reward in giftData.RewardsList)
            {
                if(reward.Type != Reward.Types.Type.RESOURCES_REWARD)
                    continue;
                ResourcesReward resourcesReward = reward.GetExtension(ResourcesReward.Ext);
                ResourcesCollection resources = ResourcesCollection.CreateFromData(resourcesReward.Resources);
                if(resources.Contains(ResourceType.DIAMOND))
                    Main.Instance.GuiManager.ShowMessage(
                        Localization.Get("LID.ClanGift.Given", resources[ResourceType.DIAMOND]));
            }
        }
    }
}
