/*
 * Prepares the client's server interaction once per process, as one step of a loading sequence. On
 * its first run, Perform calls InitServerInteraction, which does three things in order. It
 * registers many groups of protobuf extensions into the single SharedProtoRegistry instance. It
 * binds each BaseResponse type to a callback on the ServerConnector's DefaultHandlers table. It
 * then initializes three ability-related helpers. A static flag means later runs, from this or any
 * other instance, skip all of that and only call Finished. In both cases Finished is the last
 * step, and it is reached only if setup returns normally.
 */
using Sh.Battle;
using Sh.ClientCore;
using Sh.ClientCore.Scripts.ServerInteraction.Commands;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.ServerInteraction.DefaultHandlers;
using Sh.ServerInteraction.OfflineMode.Generators;
using Sh.ServerInteraction.Proto;
using Sh.Settings;
using Sh.Settings.Proto;
using Sh.UnityUI;
using Assets.Scripts.VisualEffects;
using Scripts.ServerInteraction.Commands;
using BaseRequest = Sh.ServerInteraction.BaseRequest;
using BaseResponse = Sh.ServerInteraction.BaseResponse;

namespace Sh
{
    /// <summary>
    /// Loading step whose real work lives in static state, so every instance behaves the same. An
    /// instance carries no data of its own. What differs between runs is only whether the static
    /// flag is already set.
    /// </summary>
    public class InitializationTask : LoadingBaseTask
    {
        #region Properties and Fields
        /// <summary>
        /// Shared by all instances for the life of the process. It becomes true only after
        /// InitServerInteraction has returned without throwing. If any registration throws, the
        /// flag stays false and Finished is not reached in that run. A later Perform would then
        /// repeat the whole registration from the top, including the calls that had already
        /// succeeded.
        /// </summary>
        private static bool _isInited = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Takes no arguments and sets nothing, because the task keeps no per-instance state;
        /// everything Perform touches is static.
        /// </summary>
        public InitializationTask()
        { }
        #endregion

        #region Methods
        /// <summary>
        /// Runs setup at most once and then reports completion. For example, the first task created
        /// during loading finds the flag false, performs every registration, sets the flag and
        /// calls Finished. A second task created later finds the flag true and calls Finished at
        /// once, so the extension registry and handler table are not filled a second time.
        /// </summary>
        protected override void Perform()
        {
            if (!_isInited)
            {
                InitServerInteraction();
                // Set only after setup returns, so a setup that throws part way is not marked as
                // done.
                _isInited=true;
            }
            // Reached on both paths, so the loading sequence gets its completion signal whether or
            // not setup ran in this call.
            Finished();
        }

        /// <summary>
        /// Performs all one-time wiring. First come the extension registrations, then the response
        /// handler table, then the ability helpers. Every extension call passes the same
        /// SharedProtoRegistry.instance, so all extensions end up in one shared registry. Every
        /// handler goes into the one DefaultHandlers object owned by the connector singleton.
        /// </summary>
        private static void InitServerInteraction()
        {
            // The connector singleton is fetched first. In this method it is used only to reach
            // its DefaultHandlers table further down.
            ServerConnector connector=ServerConnector.Instance;
            // Each RegisterAllExtensions call adds the extension definitions of one proto group to
            // the shared registry. They all run before any handler is added, so the whole set is
            // in place when this method returns.
            SystemResponses.RegisterAllExtensions(SharedProtoRegistry.instance);
            LocationResponses.RegisterAllExtensions(SharedProtoRegistry.instance);
            BattleResponses.RegisterAllExtensions(SharedProtoRegistry.instance);
            TourneyRequests.RegisterAllExtensions(SharedProtoRegistry.instance);
            TourneyResponses.RegisterAllExtensions(SharedProtoRegistry.instance);
            // Fully qualified names such as Sh.ServerInteraction.Battle pick out the generated
            // proto classes, next to the imported namespaces that hold similarly named types.
            Sh.ServerInteraction.Battle.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.ServerInteraction.Proto.Location.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.Settings.Proto.Quest.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.ServerInteraction.Proto.Achievement.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.ServerInteraction.Proto.Reward.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.ServerInteraction.Proto.StoredItem.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.ServerInteraction.Proto.Unit.RegisterAllExtensions(SharedProtoRegistry.instance);
            // The fake social network group is registered like the rest. Its handlers, for the
            // state and changed-state responses, are bound further down.
            FakeSocialNetwork.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.Settings.Proto.Tutorial.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.Settings.Proto.TutorialAssistant.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.ServerInteraction.Chat.RegisterAllExtensions(SharedProtoRegistry.instance);
            ClanEvents.RegisterAllExtensions(SharedProtoRegistry.instance);
            Clan.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.ServerInteraction.Notifications.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.ServerInteraction.Proto.OfferState.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.Settings.Proto.Offer.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.ServerInteraction.Proto.LocationFeature.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.ServerInteraction.Tourney.RegisterAllExtensions(SharedProtoRegistry.instance);
            ClanWarsResponses.RegisterAllExtensions(SharedProtoRegistry.instance);
            CrusadeRequests.RegisterAllExtensions(SharedProtoRegistry.instance);
            CrusadeResponses.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.ServerInteraction.Proto.Festival.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.ServerInteraction.Proto.RewardPreview.RegisterAllExtensions(SharedProtoRegistry.instance);
            SuperEvents.RegisterAllExtensions(SharedProtoRegistry.instance);
            Sh.ServerInteraction.Proto.RewardInfoFromDescription.RegisterAllExtensions(SharedProtoRegistry.instance);

            // Handler table that maps each BaseResponse type to a callback. Several types are
            // bound to method groups, and a few are bound to objects built by CreateHandler
            // factories.
            DefaultHandlers defaultHandlers=connector.DefaultHandlers;
            // UNKNOWN gets its own handler, separate from EMPTY.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.UNKNOWN,             UnknownCommandHandler.Process);
            // EmptyCommand.Process is bound not only to EMPTY but also to GENERATE_SLOTS,
            // ATTACK_PLAYER, TOURNEY_SEASON_HISTORY, WHEEL_SMASH_STATE, DEBUG_SHORT_NAME_FOR_LOG
            // and SLOT_MACHINE_RESULT. All of those types therefore have a table entry, and all of
            // them get the same handling as EMPTY.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.EMPTY,               EmptyCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.AUTHORIZE,           AuthorizeCommand.Process);
            // Three response types share AuthorizeCommand but go to different methods. AUTHORIZE
            // goes to Process, CHANGE_SERVER_URL to ProcessChangeServerUrl, and AUTHORIZE_FAILED
            // to ProcessFail.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CHANGE_SERVER_URL,    AuthorizeCommand.ProcessChangeServerUrl);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.AUTHORIZE_FAILED,    AuthorizeCommand.ProcessFail);
            // CreateHandler is called once, here at registration time. The single result it
            // returns serves every LOCATION response that arrives afterwards.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.LOCATION,            LocationResponseCommand.CreateHandler());
            defaultHandlers.AddHandler(BaseResponse.Types.Type.PREMIUM_ACC_STATE,   PremiumAccountStateCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.ERROR,               ErrorCommand.Process);
            // STOP_RUN is routed to MaintenanceResponse. SHUTDOWN_SERVER, further down, goes to
            // ServerPlannedStopCommand instead.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.STOP_RUN,            MaintenanceResponse.Process);

			// The pregnancy responses, new born, need give birth and pair stats, are spread
			// through the table but all go to PregnancyCommands.
			defaultHandlers.AddHandler(BaseResponse.Types.Type.WOMAN_NEW_BORN,      PregnancyCommands.ProcessNewBorn);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.UPDATE_TRAIN,        TrainResultCommand.Handle);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.REMOVE_OBSTACLE,     RemoveObstacleCommand.Handle);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.GENERATE_SLOTS,      EmptyCommand.Process);
            // BattleCommands handles three response types: room replays, battle results and the
            // tutorial battle replay id registered further down.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.NEW_ROOM_REPLAY,     BattleCommands.ProcessReplayResponse);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.BATTLE_RESULT,       BattleCommands.ProcessBattleResult);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.OPEN_CHEST,          OpenChestCommand.Process);
			// Each CreateHandler call here builds its handler at registration time.
			defaultHandlers.AddHandler(BaseResponse.Types.Type.VISIT_PLAYER,        VisitPlayerCommand.CreateHandler());
			defaultHandlers.AddHandler(BaseResponse.Types.Type.SCOUT_PLAYER,        ScoutPlayerCommand.CreateHandler());
			// SCOUT_PLAYER and SCOUT_REVENGE_RESPONSE each call ScoutPlayerCommand.CreateHandler
			// separately. The two types therefore receive two distinct results rather than one
			// shared handler.
			defaultHandlers.AddHandler(BaseResponse.Types.Type.SCOUT_REVENGE_RESPONSE, ScoutPlayerCommand.CreateHandler());

			defaultHandlers.AddHandler(BaseResponse.Types.Type.ATTACK_PLAYER,                   EmptyCommand.Process);
			defaultHandlers.AddHandler(BaseResponse.Types.Type.ATTACK_PLAYER_FAIL,              PvpCommands.ProcessAttackPlayerFail);
			// ATTACK_LOG and NEW_DEFENDS use methods of two nested classes of AttackLogCommand.
			// GET_BATTLE_STATISTIC, further down, uses the same BattleHistory class.
			defaultHandlers.AddHandler(BaseResponse.Types.Type.ATTACK_LOG,                      AttackLogCommand.BattleHistory.ProcessAttackLog);
			defaultHandlers.AddHandler(BaseResponse.Types.Type.NEW_DEFENDS,                     AttackLogCommand.NewDefends.ProcessNewDefends);
			defaultHandlers.AddHandler(BaseResponse.Types.Type.NEW_TUTORIAL_BATTLE_REPLAY_ID,   BattleCommands.ProcessTutorialBattle);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.WOMAN_NEED_GIVE_BIRTH,           PregnancyCommands.ProcessPregnancy);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.TRAINING_COMPLETE,               TrainingCompleteCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.NEW_WISHES,                      WishCommands.ProcessNewWishes);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.ROOM_CONSTRUCTED,                RoomConstructedCommand.Process);
            // QuestCommand handles three types: brief quest changes, full quest state and chapter
            // rewards.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.QUEST_CHANGE_BRIEF,              QuestCommand.ProcessQuestChangesResponse);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.QUESTS_STATE,                    QuestCommand.ProcessQuestState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.COMPLETE_CHAPTER,              QuestCommand.ProcessChapterRewards);
            // TravelMapCommand serves CURRENT_LOCATION_DATA, PVP_POINT_INFO and
            // UPDATE_REGIONAL_STATE, each through a different method.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CURRENT_LOCATION_DATA,           TravelMapCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.NEW_UNITS,                       NewUnitsCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.ACHIEVEMENT_STATE,               AchievementCommand.ProcessAchievementState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.ACHIEVEMENT_CHANGES,             AchievementCommand.ProcessAchievementChanges);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.FIND_OPONENTS,                   PlayersTopRatingCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.LEVEL_COMPLETE_REWARD,           LevelCommands.ProcessLevelRewards);
            // TutorialCommand receives the tutorial state, step reward and assistants state
            // responses. Their proto groups, Tutorial and TutorialAssistant, were registered
            // above.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.TUTORIAL_STATE,                  TutorialCommand.ProcessTutorialState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.TUTORIAL_STEP_REWARD,            TutorialCommand.ProcessTutorialStepReward);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.TUTORIAL_ASSISTANTS_STATE,       TutorialCommand.ProcessTutorialAssistantsState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.SHOW_WINDOW,                     ShowWindowCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CHECK_ACCOUNTS,                  CheckAccountsCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.LINK_GAME,                       LinkGameCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.NOTIFICATION,                    NotificationCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.PVP_POINT_INFO,                  TravelMapCommand.PvpPointInfoProcess);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.FIND_FRIENDS,                    FindFriendsCommand.Process);
			defaultHandlers.AddHandler(BaseResponse.Types.Type.WOMAN_PAIRS_STATS,               PregnancyCommands.ProcessPairsStats);
			defaultHandlers.AddHandler(BaseResponse.Types.Type.FRIENDS_GIFTS_STATE,             FriendsGiftsCommand.ProcessGiftsState);
			defaultHandlers.AddHandler(BaseResponse.Types.Type.FRIENDS_GIFTS_NEW,               FriendsGiftsCommand.ProcessNewGift);
			defaultHandlers.AddHandler(BaseResponse.Types.Type.LOCATION_RANDOM_EVENT_STATE,     RandomEventsCommand.ProcessRandomEvent);
			defaultHandlers.AddHandler(BaseResponse.Types.Type.LOCATION_RANDOM_EVENT_UPDATE,    RandomEventsCommand.ProcessRandomEventUpdate);
			defaultHandlers.AddHandler(BaseResponse.Types.Type.UPDATE_REGIONAL_STATE, TravelMapCommand.ProcessInvasion);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.FINISH_CRAFT_RESPONSE,           CraftCommands.ProcessCompleteCraft);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.GIVEOUT_ITEM,                    DebugCommands.ProcessGiveoutItem);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.SHUTDOWN_SERVER,                 ServerPlannedStopCommand.Process);
            // LEADERBOARD_OPEN and LEADERBOARD_PREOPEN go to the same method, so that method
            // receives both types.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.LEADERBOARD_OPEN,                LeaderboardCounterCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.LEADERBOARD_PREOPEN,             LeaderboardCounterCommand.Process);
            // The namespace-qualified name selects the command class in
            // Scripts.ServerInteraction.Commands, one of the imported namespaces.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.RATE_ME_REQUEST,                 Scripts.ServerInteraction.Commands.RateMeCommands.ProcessResponse);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.NEWS_REQUEST,                    Scripts.ServerInteraction.Commands.NewsCommands.ProcessResponse);
            // ChatCommands handles general chat messages, chat status and complaint results here.
            // Tourney chat and clan war chat, further down, go to separate methods of the same
            // class.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CHAT_MESSAGES,                   ChatCommands.ProcessChatMessages);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CHAT_STATUS,                     ChatCommands.ProcessChatStatus);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.COMPLAIN_RESULT,                 ChatCommands.ProcessComplainResult);

            defaultHandlers.AddHandler(BaseResponse.Types.Type.FAKE_SOCIAL_NETWORK_STATE,       Scripts.ServerInteraction.Commands.FakeSocialNetworkCommands.ProcessState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.FAKE_SOCIAL_NETWORK_CHANGED_STATE,       Scripts.ServerInteraction.Commands.FakeSocialNetworkCommands.ProcessChange);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.TOURNEY_CHAT_MESSAGES,           ChatCommands.ProcessTourneyChatMessages);
            // ClanCommands covers operation results, the player's clan, full clan info, search
            // results, clan events, duel info and research state. Each of these response types has
            // its own method.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.OPERATION_RESULT,                ClanCommands.ProcessOperationResult);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.PLAYER_CLAN,                     ClanCommands.ProcessPlayerClan);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CLAN_INFO,                       ClanCommands.ProcessFullClanInfo);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.SEARCH_RESULT,                   ClanCommands.ProcessSearchResult);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CLAN_EVENTS_PROGRESS_CHANGES,    ClanCommands.ProcessClanEvents);
            // CLANS_TOP_RATING uses the namespace-qualified ClansTopRatingCommand.
            // CLAN_WAR_RATING, further down, names the same class without qualification.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CLANS_TOP_RATING,    Scripts.ServerInteraction.Commands.ClansTopRatingCommand.ProcessRating);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CLAN_DUEL_INFO,     ClanCommands.ProcessDuelInfo);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.PORTAL_STATE,     PortalCommands.ProcessPortalState);

            // The two captcha types go to separate methods of CaptchaCommands.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CAPTCHA_UPDATED_PERFORMANCE_STATE, CaptchaCommands.ProcessReceivingDebuffState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CAPTCHA_VALIDATION,              CaptchaCommands.ProcessValidationCaptcha);        

			defaultHandlers.AddHandler(BaseResponse.Types.Type.PORTAL_LEVEL_WINS,     PortalCommands.ProcessPortalLevelWins);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.PORTAL_TOP_RATING,     PortalCommands.ProcessRatingTop);
            // RandomRewardCommand serves PORTAL_RANDOM_REWARD here and FESTIVAL_CONTENT_REWARD
            // further down, through different methods.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.PORTAL_RANDOM_REWARD,     RandomRewardCommand.ProcessRandomReward);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CLIENT_VERSION_CONTROL,     ClientVersionCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.SPECIAL_OFFER_STATE_CHANGES,     OfferCommands.ProcessOfferChanges);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.APPLY_SPECIAL_OFFER_NOT_APPLIED, OfferCommands.ProcessApllyFailed);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.PUSH_NOTIFICATIONS_SETTINGS,     PushNotificationSettingsCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.USER_PROFILE,     ProfileCommands.ProcessProfile);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.TROPHY_STATE,     TrophiesCommand.ProcessTrophyState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.TROPHY_STATE_CHANGES,     TrophiesCommand.ProcessTrophyChanges);
            // TourneyCommands handles each tourney type except TOURNEY_SEASON_HISTORY, which is
            // bound to EmptyCommand. The plural TOURNEY_SEASONS_HISTORY still goes to
            // ProcessSeasonsHistory.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.NEW_TOURNEY_INFO,     TourneyCommands.ProcessFullInfo);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.TOURNEY_STATE,     TourneyCommands.ProcessState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.TOURNEY_SEASON_TOP, TourneyCommands.ProcessSeasonTop);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.TOURNEY_SEASON_DATA, TourneyCommands.ProcessCurrentSeason);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.TOURNEY_SEASONS_HISTORY, TourneyCommands.ProcessSeasonsHistory);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.TOURNEY_SEASON_HISTORY, EmptyCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.TOURNEY_SHOP, TourneyCommands.ProcessShop);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.FACEBOOK_RESPONSE, FacebookCommands.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.GENERATED_EQUIPMENT_BOUGHT, BuyGeneratedEquipmentCommand.ProcessComplete);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.GET_BATTLE_STATISTIC,     AttackLogCommand.BattleHistory.ProcessBattleStatistic);
            // The clan war types are split between ClanWarsCommands, for state, state changes and
            // estimation currency updates, and ClanWarsHistoryCommands, for history.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CLAN_WAR_SHORT_CLAN_WAR_STATE,   ClanWarsCommands.ProcessShortClanWarState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CLAN_WAR_CLAN_WAR_STATE,         ClanWarsCommands.ProcessClanWarState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CLAN_WAR_CLAN_WAR_STATE_CHANGES, ClanWarsCommands.ProcessClanWarStateChanges);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CLAN_WAR_HISTORY,                ClanWarsHistoryCommands.ProcessClanWarsHistory);
            // AVAILABLE_FOR_ATTACK and PLAYER_ATTACKED share AvailableForAttackCommand but go to
            // different methods.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.AVAILABLE_FOR_ATTACK,     AvailableForAttackCommand.ProcessAvailableForAttackResponse);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.PLAYER_ATTACKED,     AvailableForAttackCommand.ProcessPlayerWasAttackedResponse);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CLAN_WAR_RATING, ClansTopRatingCommand.ProcessClanWarRating);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CLAN_RESEARCH_STATE, ClanCommands.ProcessRewardState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CLAN_WAR_ESTIMATION_CURRENCY_UPDATE, ClanWarsCommands.ProcessUnitsForPoint);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CLAN_WAR_CHAT_MESSAGES, ChatCommands.ProcessClanWarChatMessages);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.GEMSTONE_MODIFICATION_RESPONCE, GemstonesCommands.ProcessGemstoneModificationResponce);
            // All seven crusade response types are handled by CrusadeCommands. These include
            // CRUSADE_DISABLED_RESPONSE, which goes to OnCrusadeDisabled. The crusade request and
            // response proto groups were registered above.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CRUSADE_SHORT_STATE, CrusadeCommands.ProcessShortState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CRUSADE_STATE, CrusadeCommands.ProcessState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CRUSADE_BATTLE_RESULT, CrusadeCommands.ProcessBattleResult);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.BUY_CRUSADE_MERCENARY_RESPONSE, CrusadeCommands.ProcessBuyMercenary);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.BUY_CRUSADE_SPELL_RESPONSE, CrusadeCommands.ProcessBuySpell);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CRUSADE_TOP_RESPONSE, CrusadeCommands.ProcessTop);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.CRUSADE_DISABLED_RESPONSE, CrusadeCommands.OnCrusadeDisabled);
            // FestivalsCommands takes FESTIVALS_STATE here and FESTIVAL_CONTENT_NOTIFICATION
            // further down. Festival point changes go to the separate FestivalPointCommands class.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.FESTIVALS_STATE, FestivalsCommands.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.LOTTERY_STATE, LotteriesCommands.ProcessLotteryState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.WHEEL_SMASH_STATE, EmptyCommand.Process);            
            defaultHandlers.AddHandler(BaseResponse.Types.Type.SUPER_EVENTS_STATE, SuperEventsCommand.Process);            
            defaultHandlers.AddHandler(BaseResponse.Types.Type.COMMANDER_PATH_UNLOCK_REWARD_RESULT, CommanderPathCommands.ProcessUnlockReward);            
            defaultHandlers.AddHandler(BaseResponse.Types.Type.FESTIVAL_CONTENT_NOTIFICATION, FestivalsCommands.ProcessContentState);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.FESTIVAL_CONTENT_REWARD,       RandomRewardCommand.ProcessRewardList);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.DEBUG_SHORT_NAME_FOR_LOG,     EmptyCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.SLOT_MACHINE_RESULT,          EmptyCommand.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.VOTE_YES, VoteCommands.ProcessVotingResponce);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.FESTIVAL_POINTS_CANGED, FestivalPointCommands.Process);
            defaultHandlers.AddHandler(BaseResponse.Types.Type.PROMO_BUNDLE_REMINDER, PresentCommands.ProcessPresentsState);
            // Fully qualified so that the AdVideoCommands type from the Sh.ClientCore namespace
            // branch is the one bound.
            defaultHandlers.AddHandler(BaseResponse.Types.Type.AD_VIDEO, Sh.ClientCore.Scripts.ServerInteraction.Commands.AdVideoCommands.ProcessAdsState);
			var newGameCommand=new ExtendedGameRequest<WishSuccessRequest>(BaseRequest.Types.Type.WISH_SUCCESS,
            			WishSuccessRequest.Cmd,
			                                                               new WishSuccessRequest(0,0));
			// The three ability helpers are initialized last, after the proto and handler setup.
			// Because of the static flag, like everything else in this method, they are
			// initialized once per process.
			AbilityEffectsExtractor.Init();
            OfflineDataGenerator.InitAbilitiesGeneration();
            AbilityDescriptionReplacementsInfoBuilder.InitDescriptionsBuilders();
        }
        #endregion
    }
}
