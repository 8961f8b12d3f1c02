/*
 * Converts clan events from the server into client-side IClanEvent objects. Create switches on the
 * event type and hands off to one helper per type. Each helper reads that type's extension from
 * serverData, finds the referenced characters by id in eventsView through GetCharacter, and
 * resolves their roles through the clan from _clanManager. It then wraps each actor in a
 * ClanEventParticipant before building the concrete event. A missing extension, character or
 * message body is logged and turns into an EmptyClanEvent, so every branch shown returns a new
 * object and never null. The factory keeps no state besides the injected manager, so helpers can
 * run in any order.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Sh.Clans.Events;
using Sh.ServerInteraction;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Clans
{
    /// <summary>
    /// Stateless apart from the clan manager, which supplies the role lookup used for every
    /// participant built here.
    /// </summary>
    public class ClanEventsFactory
    {
        private readonly IClanManager _clanManager;

        /// <summary>
        /// The attribute tells JetBrains code analysis that this constructor is called without a
        /// direct reference, so it is not reported as unused.
        /// </summary>
        [JetBrains.Annotations.UsedImplicitly] 
        public ClanEventsFactory(IClanManager clanManager)
        {
            _clanManager = clanManager;
        }
        
        /// <summary>
        /// Returns a non-null event for every type: known types go to their builders, while INVALID
        /// and unlisted types become an EmptyClanEvent. clanId is needed only by the member-changed
        /// and role-alias builders. eventsView must hold the characters the event refers to.
        /// </summary>
        public IClanEvent Create([NotNull] BaseClanEvent serverData, ClanEventsView eventsView, int clanId)
        {
            switch (serverData.Type)
            {
                case BaseClanEvent.Types.Type.MESSAGE_OF_THE_DAY:
                    return new ClanEventMessageOfTheDay(serverData);
                
                // JOIN_NEW_MEMBER, LEAVE and KICK share one builder, which receives the type again
                // to pick the concrete event after the common lookups.
                case BaseClanEvent.Types.Type.JOIN_NEW_MEMBER:
                    return CreateMemberChangedEvent(serverData, eventsView, serverData.Type, clanId);
                
                case BaseClanEvent.Types.Type.LEAVE:
                    return CreateMemberChangedEvent(serverData, eventsView, serverData.Type, clanId);

                case BaseClanEvent.Types.Type.KICK:
                    return CreateMemberChangedEvent(serverData, eventsView, serverData.Type, clanId);
                    
                case BaseClanEvent.Types.Type.ROLE_CHANGED:
                    return CreateChangeRoleEvent(serverData, eventsView);
                
                case BaseClanEvent.Types.Type.CLAN_MSG:
                    return CreateClanChatEvent(serverData, eventsView);

                case BaseClanEvent.Types.Type.JOIN_REQUEST_RECEIVED:
                    return CreateRequestReceivedEvent(serverData, eventsView);
                
                case BaseClanEvent.Types.Type.JOIN_REQUEST_DISPATCHED:
                    return CreateRequestDispatchedEvent(serverData, eventsView);

                case BaseClanEvent.Types.Type.CLAN_GIFT:
                    return CreateClanGiftEvent(serverData, eventsView);

                case BaseClanEvent.Types.Type.DONATE_BID:
                    return CreateRequestDonateEvent(serverData, eventsView);

                case BaseClanEvent.Types.Type.DUEL_BID:
                    return CreateDuelInitiatedEvent(serverData, eventsView);
                
                case BaseClanEvent.Types.Type.DUEL_BID_CANCELED:
                    return CreateDuelCanceledEvent(serverData);

                case BaseClanEvent.Types.Type.DUEL_RESULT:
                    return CreateDuelResultEvent(serverData, eventsView);

                case BaseClanEvent.Types.Type.GIVE_OUT_CLAN_WAR_REWARD:
                    return CreateGiveOutEvent(serverData, eventsView);
                
                case BaseClanEvent.Types.Type.START_SEARCHING_CLAN_WARS:
                    return CreateStartSearchingClanWarEvent(serverData, eventsView);

                case BaseClanEvent.Types.Type.CANCEL_SEARCHING_CLAN_WARS:
                    return CreateCancelSearchingClanWarEvent(serverData, eventsView);

                case BaseClanEvent.Types.Type.CHANGE_ROLE_ALIAS:
                    return CreateClanRoleAliasChangedEvent(serverData, eventsView, clanId);
                // INVALID is logged as a warning, while any type missing from this switch is
                // logged as an error; both still return an empty event.
                case BaseClanEvent.Types.Type.INVALID:
                    Logger.Warning("ClanEventsFactory.Create INVALID type (new server?)");
                    return new EmptyClanEvent(serverData);
                
                default:
                    Logger.Error($"ClanEventsFactory.Create unknown event type {serverData.Type}");
                    return new EmptyClanEvent(serverData);
            }
        }

        /// <summary>
        /// Only checks that the extension exists; the event itself is built from serverData alone,
        /// and eventsView and clanId are not read here.
        /// </summary>
        private IClanEvent CreateClanRoleAliasChangedEvent(BaseClanEvent serverData, ClanEventsView eventsView, int clanId)
        {
            ChangeRoleAliasEvent changeRoleAliasEvent = serverData.GetExtension<ChangeRoleAliasEvent>(Sh.ServerInteraction.ChangeRoleAliasEvent.Event);
            if (changeRoleAliasEvent == null)
            {
                Logger.Error("ChangeRoleAliasEvent no extension");
                return new EmptyClanEvent(serverData);
            }

            return new ClanEventRoleAliasChanged(serverData);
        }

        /// <summary>
        /// A donation request needs its initiator among the view's characters; the role comes from
        /// Initiator.Role, resolved through the clan.
        /// </summary>
        private IClanEvent CreateRequestDonateEvent(BaseClanEvent serverData, ClanEventsView eventsView)
        {
            DonateBidEvent requestDonateEvent = serverData.GetExtension<DonateBidEvent>(DonateBidEvent.Event);
            if (requestDonateEvent == null)
            {
                Logger.Error("CreateRequestDonateEvent no extension");
                return new EmptyClanEvent(serverData);
            }

            Character character = GetCharacter(eventsView, requestDonateEvent.Initiator.MemberId, "CreateRequestDonateEvent no initiator");
            if (character == null)
            {
                return new EmptyClanEvent(serverData);
            }

            IClanDataFull clan = _clanManager.GetPlayerClanSafe();
            ClanEventParticipant initiator = ClanEventParticipant.CreateFromCharacter(character, clan.GetRole(requestDonateEvent.Initiator.Role));
            return new ClanEventRequestDonate(requestDonateEvent, initiator, serverData);
        }
        
                
        /// <summary>
        /// Static because no character or role lookup happens: the gift event always gets
        /// ClanEventParticipant.Invalid as its participant.
        /// </summary>
        private static IClanEvent CreateClanGiftEvent(BaseClanEvent serverData, ClanEventsView eventsView)
        {
            ClanGiftEvent clanGiftEvent = serverData.GetExtension<ClanGiftEvent>(Sh.ServerInteraction.ClanGiftEvent.Event);
            if (clanGiftEvent == null)
            {
                Logger.Error("CreateClanGiftEvent no extension");
                return new EmptyClanEvent(serverData);
            }

            return new ClanEventClanGift(clanGiftEvent, ClanEventParticipant.Invalid, serverData as BaseClanEvent);
        }

        /// <summary>
        /// Only the initiator is resolved to a character; the target stays a bare TargetId passed
        /// to the event.
        /// </summary>
        private IClanEvent CreateRequestDispatchedEvent(BaseClanEvent serverData, ClanEventsView eventsView)
        {
            JoinRequestDispatchedEvent dispatchedEvent = serverData.GetExtension<JoinRequestDispatchedEvent>(Sh.ServerInteraction.JoinRequestDispatchedEvent.Event);
            if (dispatchedEvent == null)
            {
                Logger.Error("CreateRequestDispatchedEvent no extension");
                return new EmptyClanEvent(serverData);
            }

            Character character = GetCharacter(eventsView, dispatchedEvent.Initiator.MemberId, "CreateRequestDispatchedEvent no initiator");
            if (character == null)
            {
                return new EmptyClanEvent(serverData);
            }

            IClanDataFull clan = _clanManager.GetPlayerClanSafe();
            ClanEventParticipant initiator = ClanEventParticipant.CreateFromCharacter(character, clan.GetRole(dispatchedEvent.Initiator.Role));
            return new ClanEventJoinRequestDispatched(dispatchedEvent.TargetId, initiator, serverData);
        }
        
        /// <summary>
        /// Only CharacterId is read from the extension, so the participant's role is not taken from
        /// the event but is always the clan's SOLDIER role.
        /// </summary>
        private IClanEvent CreateRequestReceivedEvent(BaseClanEvent serverData, ClanEventsView eventsView)
        {
            JoinRequestEvent requestEvent= serverData.GetExtension<JoinRequestEvent>(JoinRequestEvent.Event);
            if (requestEvent == null)
            {
                Logger.Error("CreateRequestReceivedEvent no extension");
                return new EmptyClanEvent(serverData);
            }

            Character character = GetCharacter(eventsView, requestEvent.CharacterId, "CreateRequestReceivedEvent no character");
            if (character == null)
            {
                return new EmptyClanEvent(serverData);
            }
            
            IClanDataFull clan = _clanManager.GetPlayerClanSafe();
            ClanEventParticipant initiator = ClanEventParticipant.CreateFromCharacter(character, clan.GetRole(ClanMemberRole.SOLDIER));
            return new ClanEventJoinRequest(initiator, serverData);
        }
        
        /// <summary>
        /// Two levels of validation: first the ClanMessageEvent extension and its initiator, then a
        /// second switch on the message body type. Each body type is read through its own extension
        /// key, and a missing body yields an empty event.
        /// </summary>
        private IClanEvent CreateClanChatEvent(BaseClanEvent serverData, ClanEventsView eventsView)
        {
            ClanMessageEvent clanMessageEvent = serverData.GetExtension<ClanMessageEvent>(ClanMessageEvent.Event);
            if (clanMessageEvent == null)
            {
                Logger.Error("CreateClanChatEvent no extension or message");
                return new EmptyClanEvent(serverData);
            }

            Character character = GetCharacter(eventsView, clanMessageEvent.Initiator.MemberId, "CreateClanChatEvent no initiator");
            if (character == null)
            {
                return new EmptyClanEvent(serverData);
            }

            IClanDataFull clan = _clanManager.GetPlayerClanSafe(); 
            ClanEventParticipant initiator = ClanEventParticipant.CreateFromCharacter(character, clan.GetRole(clanMessageEvent.Initiator.Role));
            
            // The initiator participant is built before this switch, so every chat variant below
            // shares it; a missing initiator already returned an empty event above.
            switch (clanMessageEvent.Msg.Type)
            {
                case ChatMsgBody.Types.Type.SIMPLE_CHAT_MSG:
                    SimpleMsgBody simpleMsgBody = clanMessageEvent.Msg.GetExtension<SimpleMsgBody>(SimpleMsgBody.Ext);
                    if (simpleMsgBody == null)
                    {
                        Logger.Error("CreateClanChatEvent no message body");
                        return new EmptyClanEvent(serverData);
                    }

                    return new ClanEventChatMessage(initiator, simpleMsgBody.Text, serverData);

                case ChatMsgBody.Types.Type.REPLAY_CHAT_MSG:
                    ReplayMsgBody replayMsgBody = clanMessageEvent.Msg.GetExtension<ReplayMsgBody>(ReplayMsgBody.Ext);
                    if (replayMsgBody == null)
                    {
                        Debug.LogError("CreateClanChatEvent no message body for "+ clanMessageEvent.Msg.Type);
                        return new EmptyClanEvent(serverData);
                    }
                    return new ClanEventChatReplayMessage(initiator, serverData, replayMsgBody);

                case ChatMsgBody.Types.Type.EQUIPMENT_MSG:
                    EquipmentMsgBody eqMsgBody = clanMessageEvent.Msg.GetExtension<EquipmentMsgBody>(EquipmentMsgBody.Ext);
                    if (eqMsgBody == null)
                    {
                        Debug.LogError("CreateClanChatEvent no message body for "+ clanMessageEvent.Msg.Type);
                        return new EmptyClanEvent(serverData);
                    }
                    return new ClanEventChatEquipmentMessage(initiator,serverData, eqMsgBody);
                    
                // This case and the ones after it sit in their own braces, so each can declare a
                // local named body without clashing with the others.
                case ChatMsgBody.Types.Type.TOURNEY_WIN_MSG:
                {
                    TourneyWinMsgBody body = clanMessageEvent.Msg.GetExtension<TourneyWinMsgBody>(TourneyWinMsgBody.Ext);
                    if (body == null)
                    {
                        Debug.LogError("CreateClanChatEvent no message body for " + clanMessageEvent.Msg.Type);
                        return new EmptyClanEvent(serverData);
                    }

                    return new ClanEventChatTourneyWinMessage(initiator, serverData, body);
                }

                case ChatMsgBody.Types.Type.EQUIPMENT_VIEW_MSG:
                {
                    EquipmentViewMsgBody body = clanMessageEvent.Msg.GetExtension<EquipmentViewMsgBody>(EquipmentViewMsgBody.Ext);
                    if (body == null)
                    {
                        Debug.LogError("CreateClanChatEvent no message body for " + clanMessageEvent.Msg.Type);
                        return new EmptyClanEvent(serverData);
                    }

                    return new ClanEventChatEquipmentViewMessage(initiator, serverData, body);
                }

                case ChatMsgBody.Types.Type.GEMSTONE_MSG:
                {
                    GemstoneMsgBody body = clanMessageEvent.Msg.GetExtension<GemstoneMsgBody>(GemstoneMsgBody.Ext);
                    if (body == null)
                    {
                        Debug.LogError("CreateClanChatEvent no message body for " + clanMessageEvent.Msg.Type);
                        return new EmptyClanEvent(serverData);
                    }

                    return new ClanEventChatGemstoneMessage(initiator, serverData, body);
                }
                
                case ChatMsgBody.Types.Type.RESOURCE_MSG:
                {
                    ResourceMsgBody body = clanMessageEvent.Msg.GetExtension<ResourceMsgBody>(ResourceMsgBody.Ext);
                    if (body == null)
                    {
                        Debug.LogError("CreateClanChatEvent no message body for " + clanMessageEvent.Msg.Type);
                        return new EmptyClanEvent(serverData);
                    }

                    return new ClanEventChatResourceMessage(initiator, serverData, body);
                }
                
                case ChatMsgBody.Types.Type.CRAFTPIECE_MSG:
                {
                    CraftPieceMsgBody body = clanMessageEvent.Msg.GetExtension<CraftPieceMsgBody>(CraftPieceMsgBody.Ext);
                    if (body == null)
                    {
                        Debug.LogError("CreateClanChatEvent no message body for " + clanMessageEvent.Msg.Type);
                        return new EmptyClanEvent(serverData);
                    }

                    return new ClanEventChatCraftPieceMessage(initiator, serverData, body);
                }
                
                case ChatMsgBody.Types.Type.RUNE_MSG:
                {
                    RuneMsgBody body = clanMessageEvent.Msg.GetExtension<RuneMsgBody>(RuneMsgBody.Ext);
                    if (body == null)
                    {
                        Debug.LogError("CreateClanChatEvent no message body for " + clanMessageEvent.Msg.Type);
                        return new EmptyClanEvent(serverData);
                    }

                    return new ClanEventChatRuneMessage(initiator, serverData, body);
                }
                
                // Body types not listed above are logged as a warning rather than an error and
                // produce no chat event.
                default:
                    Logger.Warning("CreateClanChatEvent unexpected type: "+ clanMessageEvent.Msg.Type);
                    return new EmptyClanEvent(serverData);
            }
        }

        /// <summary>
        /// Both lookups run before the null check, so if both the target and the initiator are
        /// missing, both misses are logged. The event receives the target as a raw Character and
        /// also gets _clanManager.
        /// </summary>
        private IClanEvent CreateChangeRoleEvent(BaseClanEvent serverData, ClanEventsView eventsView)
        {
            RoleChangedEvent roleChangedEvent = serverData.GetExtension<RoleChangedEvent>(RoleChangedEvent.Event);
            if (roleChangedEvent == null)
            {
                Logger.Error("CreateChangeRoleEvent no extension");
                return new EmptyClanEvent(serverData);
            }

            // TargetId is the member whose role changed; only the initiator is turned into a
            // participant, with its own role.
            Character character = GetCharacter(eventsView, roleChangedEvent.TargetId, "CreateChangeRoleEvent no character");
            Character initiatorCharacter = GetCharacter(eventsView, roleChangedEvent.Initiator.MemberId, "CreateChangeRoleEvent no initiator");
            if (character == null || initiatorCharacter == null)
            {
                return new EmptyClanEvent(serverData);
            }
            
            IClanDataFull clan = _clanManager.GetPlayerClanSafe();
            ClanEventParticipant initiator = ClanEventParticipant.CreateFromCharacter(initiatorCharacter, clan.GetRole(roleChangedEvent.Initiator.Role));

            return new ClanEventRoleChanged(character, roleChangedEvent, initiator, serverData, _clanManager);
        }

        /// <summary>
        /// Shared by join, leave and kick. It rebuilds the target character with a clan membership
        /// in clanId that carries the target role from the event, then builds participants for the
        /// target and the initiator. If the target is missing, the method returns before the
        /// initiator lookup runs, so only that one miss is logged.
        /// </summary>
        private IClanEvent CreateMemberChangedEvent(BaseClanEvent serverData, ClanEventsView eventsView,
            BaseClanEvent.Types.Type type, int clanId)
        {
            MembersChangedEvent membersChangedEvent = serverData.GetExtension<MembersChangedEvent>(MembersChangedEvent.Event);
            if (membersChangedEvent == null)
            {
                Logger.Error("CreateNewMemberEvent no extension");
                return new EmptyClanEvent(serverData);
            }

            Character chr = GetCharacter(eventsView, membersChangedEvent.Target.MemberId, "no character");
            if (chr == null)
            {
                return new EmptyClanEvent(serverData);
            }

            // Keeps the character's own join time only if it already belongs to this clan;
            // otherwise it uses the event's creation time. Example: ClanMember.ClanId 7, clanId 7,
            // JoinTime 1000 gives 1000; with ClanId 3 or no ClanMember, it gives
            // serverData.CreateTime.
            int joinTime = chr.HasClanMember && chr.ClanMember.ClanId == clanId ? chr.ClanMember.JoinTime : serverData.CreateTime;
            Sh.ServerInteraction.ClanMember newClanMember = new Sh.ServerInteraction.ClanMember(clanId, membersChangedEvent.Target.Role, joinTime, null);
            // A new Character replaces chr. Level, rating and throne are passed as null when their
            // Has flags are false rather than as their default values, and the new membership
            // replaces the old one.
            chr = new Character(chr.Id, chr.Name,
                chr.HasLevel ? chr.Level : (int?)null,
                chr.HasRating ? chr.Rating : (int?)null,
                chr.HasThrone ? chr.Throne : (int?)null,
                newClanMember, chr.IsOnline);
            Character initiator = GetCharacter(eventsView, membersChangedEvent.Initiator.MemberId, "no initiator");
            if (initiator == null)
            {
                return new EmptyClanEvent(serverData);
            }

            IClanDataFull playerClan = _clanManager.GetPlayerClanSafe();
            ClanEventParticipant target = ClanEventParticipant.CreateFromCharacter(chr, playerClan.GetRole(membersChangedEvent.Target.Role));
            ClanEventParticipant source = ClanEventParticipant.CreateFromCharacter(initiator, playerClan.GetRole(membersChangedEvent.Initiator.Role));

            // type is the value Create switched on, so only the three member-change types arrive
            // here; the default branch is reached only if this method is called with another type.
            switch (type)
            {
                case BaseClanEvent.Types.Type.JOIN_NEW_MEMBER:
                    // A joining member becomes a full ClanMember built from the rebuilt character
                    // and the computed join time. Leave and kick carry only the target
                    // participant.
                    return new ClanEventNewMember(new ClanMember(playerClan.GetRole(membersChangedEvent.Target.Role), chr, null, newClanMember.JoinTime), source, serverData);
                
                case BaseClanEvent.Types.Type.LEAVE:
                    return new ClanEventLeaveClan(target, source, serverData);
                
                case BaseClanEvent.Types.Type.KICK:
                    return new ClanEventKickFromClan(target, source, serverData);

                default:
                    Logger.Error("CreateMemberChangedEvent unknown type " + type);
                    return new EmptyClanEvent(serverData);

            }
        }

        /// <summary>
        /// Handles both stages of a duel bid. Without an acceptor it yields ClanEventDuelInitiate;
        /// with one it yields ClanEventDuelAccept. If the event declares an acceptor but that
        /// character is missing, the result is an empty event, not a fallback to the initiate
        /// event.
        /// </summary>
        private IClanEvent CreateDuelInitiatedEvent(BaseClanEvent serverData, ClanEventsView eventsView)
        {
            DuelBidEvent duelInitiatedEvent = serverData.GetExtension<DuelBidEvent>(DuelBidEvent.Event);
            if (duelInitiatedEvent == null)
            {
                Logger.Error("CreateDuelInitiatedEvent no extension");
                return new EmptyClanEvent(serverData);
            }

            Character initiator = GetCharacter(eventsView, duelInitiatedEvent.Initiator.MemberId, "CreateDuelInitiatedEvent no initiator");
            if (initiator == null)
            {
                Logger.Error("CreateDuelInitiatedEvent no initiator");
                return new EmptyClanEvent(serverData);
            }

            // Stays null when the event has no acceptor; that null later selects the initiate
            // event.
            Character acceptor = null;
            if (duelInitiatedEvent.HasAcceptor)
            {
                acceptor = GetCharacter(eventsView, duelInitiatedEvent.Acceptor.MemberId, "CreateDuelInitiatedEvent no acceptor");
                if (acceptor == null)
                {
                    Logger.Error("CreateDuelInitiatedEvent no acceptor");
                    return new EmptyClanEvent(serverData);
                }
            }
            
            IClanDataFull clan = _clanManager.GetPlayerClanSafe();
            ClanEventParticipant initiatorMember = ClanEventParticipant.CreateFromCharacter(initiator, clan.GetRole(duelInitiatedEvent.Initiator.Role));

            if (acceptor == null)
            {
                return new ClanEventDuelInitiate(serverData, initiatorMember);
            }

            ClanEventParticipant acceptorMember = ClanEventParticipant.CreateFromCharacter(acceptor, clan.GetRole(duelInitiatedEvent.Acceptor.Role));

            return new ClanEventDuelAccept(serverData, initiatorMember, acceptorMember);
        }
        
        /// <summary>
        /// Static and lookup-free: the cancel event receives only the initiator's member id, so a
        /// character missing from the view does not stop it.
        /// </summary>
        private static IClanEvent CreateDuelCanceledEvent(BaseClanEvent serverData)
        {
            DuelBidCanceledEvent eventData = serverData.GetExtension<DuelBidCanceledEvent>(DuelBidCanceledEvent.Event);
            if (eventData == null)
            {
                Logger.Error("CreateDuelCanceledEvent no extension");
                return new EmptyClanEvent(serverData);
            }

            return new ClanEventDuelCancel(serverData, eventData.Initiator.MemberId);
        }
        
        /// <summary>
        /// Unlike the bid event, a result needs both the initiator and the acceptor present in the
        /// view. The winner flag, replay id and client replay support are copied from the extension
        /// unchanged.
        /// </summary>
        private IClanEvent CreateDuelResultEvent(BaseClanEvent serverData, ClanEventsView eventsView)
        {
            DuelResultEvent duelDuelResultEvent = serverData.GetExtension<DuelResultEvent>(DuelResultEvent.Event);
            if (duelDuelResultEvent == null)
            {
                Logger.Error("CreateDuelResultEvent no extension");
                return new EmptyClanEvent(serverData);
            }

            Character initiator = GetCharacter(eventsView, duelDuelResultEvent.Initiator.MemberId, "CreateDuelResultEvent no initiator");
            if (initiator == null)
            {
                Logger.Error("CreateDuelResultEvent no initiator");
                return new EmptyClanEvent(serverData);
            }

            Character acceptor = GetCharacter(eventsView, duelDuelResultEvent.Acceptor.MemberId, "CreateDuelResultEvent no acceptor");
            if (acceptor == null)
            {
                Logger.Error("CreateDuelResultEvent no acceptor");
                return new EmptyClanEvent(serverData);
            }
            
            IClanDataFull clan = _clanManager.GetPlayerClanSafe();
            ClanEventParticipant initiatorMember = ClanEventParticipant.CreateFromCharacter(initiator, clan.GetRole(duelDuelResultEvent.Initiator.Role));
            ClanEventParticipant acceptorMember = ClanEventParticipant.CreateFromCharacter(acceptor, clan.GetRole(duelDuelResultEvent.Acceptor.Role));
            bool acceptorWin = duelDuelResultEvent.AcceptorWin;
            bool replayDownloadSupport = duelDuelResultEvent.SupportedByClient;
            long replayId = duelDuelResultEvent.ReplayId;
            
            return new ClanEventDuelResult(serverData, initiatorMember, acceptorMember, acceptorWin, replayId, replayDownloadSupport);
        }
        
        /// <summary>
        /// Needs the initiator in the view. The end time is not passed here; the event reads it
        /// again from serverData in its constructor.
        /// </summary>
        private IClanEvent CreateStartSearchingClanWarEvent(BaseClanEvent serverData, ClanEventsView eventsView)
        {
            StartSearchingForClanWarEvent searchingForClanWarEvent = serverData.GetExtension<StartSearchingForClanWarEvent>(StartSearchingForClanWarEvent.Event);
            if (searchingForClanWarEvent == null)
            {
                Logger.Error("CreateStartSearchingClanWarEvent no extension");
                return new EmptyClanEvent(serverData);
            }

            Character initiator = GetCharacter(eventsView, searchingForClanWarEvent.Initiator.MemberId, "CreateStartSearchingClanWarEvent no initiator");
            if (initiator == null)
            {
                Logger.Error("CreateStartSearchingClanWarEvent no initiator");
                return new EmptyClanEvent(serverData);
            }
            
            IClanDataFull clan = _clanManager.GetPlayerClanSafe();
            ClanEventParticipant initiatorMember = ClanEventParticipant.CreateFromCharacter(initiator, clan.GetRole(searchingForClanWarEvent.Initiator.Role));
            
            return new ClanEventStartSearchingForClanWar(serverData, initiatorMember);
        }
        
        /// <summary>
        /// The initiator is optional here: with HasInitiator it must be found in the view,
        /// otherwise the event is built with ClanEventParticipant.Invalid. Reason is passed through
        /// unchanged.
        /// </summary>
        private IClanEvent CreateCancelSearchingClanWarEvent(BaseClanEvent serverData, ClanEventsView eventsView)
        {
            CancelSearchingForClanWarEvent cancelSearchingForClanWarEvent = 
                serverData.GetExtension<CancelSearchingForClanWarEvent>(CancelSearchingForClanWarEvent.Event);
            if (cancelSearchingForClanWarEvent == null)
            {
                Logger.Error("CreateStartSearchingClanWarEvent no extension");
                return new EmptyClanEvent(serverData);
            }

            ClanEventParticipant initiatorMember;
            if(cancelSearchingForClanWarEvent.HasInitiator)
            {
                Character initiator =
                    GetCharacter(eventsView, cancelSearchingForClanWarEvent.Initiator.MemberId,
                        "CreateCancelSearchingClanWarEvent no initiator");
                if (initiator == null)
                {
                    Logger.Error("CreateCancelSearchingClanWarEvent no initiator");
                    return new EmptyClanEvent(serverData);
                }

                IClanDataFull clan = _clanManager.GetPlayerClanSafe();
                initiatorMember = ClanEventParticipant.CreateFromCharacter(initiator,
                    clan.GetRole(cancelSearchingForClanWarEvent.Initiator.Role));
            }
            else
            {
                initiatorMember = ClanEventParticipant.Invalid;
            }
            return new ClanEventCancelSearchingForClanWar(serverData, initiatorMember,
                cancelSearchingForClanWarEvent.Reason);
        }

        /// <summary>
        /// Linear scan of eventsView.CharactersList that returns the first character with a
        /// matching Id, so with duplicate ids the earliest entry wins. On a miss it logs
        /// errorMessage under the factory and method names and returns null; callers turn that null
        /// into an EmptyClanEvent.
        /// </summary>
        private static Character GetCharacter(ClanEventsView eventsView, int id, string errorMessage)
        {
            var found = eventsView.CharactersList.FirstOrDefault(character => character.Id == id);
            if (found == null)
            {
                Logger.Error($"{nameof(ClanEventsFactory)}.{nameof(GetCharacter)}: {errorMessage}");
            }
            return found;
        }

        /// <summary>
        /// The awarded member must be in the view; the event receives the raw Character and the
        /// extension rather than a participant with a role.
        /// </summary>
        private static IClanEvent CreateGiveOutEvent(BaseClanEvent serverData, ClanEventsView eventsView)
        {
            GiveOutClanWarRewardEvent givenOutEvent = serverData.GetExtension<GiveOutClanWarRewardEvent>(GiveOutClanWarRewardEvent.Event);
            if (givenOutEvent == null)
            {
                Logger.Error("CreateGiveOutEvent no extension");
                return new EmptyClanEvent(serverData);
            }
            
            Character target = GetCharacter(eventsView, givenOutEvent.AwardedMemberId, "CreateGiveOutEvent no target");
            if (target == null)
            {
                return new EmptyClanEvent(serverData);
            }

            return new ClanEventGiveOutClanReward(serverData, givenOutEvent, target);
        }
    }
}
