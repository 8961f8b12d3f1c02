// Stand-in for the game's server (not the real product): the screens' requests of the GUI part — a
// player's profile (the character and an empty profile: no battles, tourneys or trophies yet) and
// the attack log (no battles yet), and a visit to a player (their location, as their own is sent);
// the rate-me state each client last sent, given back after each location; a planned stop announced
// after the location; the captcha asked of a player the server is told to suspect; a move of its
// players to another server (node); a newer client in the store.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type
        private const int RequestVisitPlayer = 29;
        private const int RequestGetBattleHistory = 74;
        private const int RequestGetPlayerProfile = 230;
        private const int RequestSetRateMeState = 130;
        private const int RequestValidateCaptcha = 317;
        // BaseResponse.Types.Type
        private const int ResponseVisitPlayer = 13;
        private const int ResponseAttackLog = 173;
        private const int ResponsePlayerProfile = 95;
        private const int ResponseRateMeRequest = 239;
        private const int ResponseShutdownServer = 241;
        private const int ResponseCaptchaState = 179;
        private const int ResponseCaptchaValidation = 180;
        private const int ResponseChangeServerUrl = 23;
        // Extension fields
        private const int VisitPlayerRequestField = 269;
        private const int PlayerProfileResponseField = 122;
        private const int BattleHistoryResponseField = 406;
        private const int VisitPlayerResponseField = 982;
        private const int RateMeStateRequestField = 172;
        private const int RateMeStateResponseField = 174;
        private const int ServerPlannedStopResponseField = 173;
        private const int CaptchaDebuffStateResponseField = 140;
        private const int ValidateCaptchaRequestField = 330;
        private const int ChangeServerUrlResponseField = 102;
        // Settings section (field number of the package): DataHelperCaptcha reads Config.CONFIG_CAPTCHA.
        private const int CaptchaSection = 136;
        // DataHelperStopServer reads tag 986.
        private const int ServerStopSection = 123;
        // The captcha's question: pick the default weapon's tier among the answers.
        private const int CaptchaQuestionId = 1;
        // Settings: GlobalSettings' RateMeDialogSettings field
        public const int RateMeDialogSettingsField = 12;
        public const int RateMeMinRatingForStore = 4;

        // The rate-me state (RateMeState) each player's client last sent, by game id.
        private readonly Dictionary<int, byte[]> _rateMeStates = new Dictionary<int, byte[]>();
        // The players asked for a captcha, by game id, and the server's planned stop (unix time; 0: none).
        private readonly HashSet<int> _captchaRequired = new HashSet<int>();
        private int _plannedStopTime;
        // The server the players are sent to when they authorize (null: they stay).
        private string _movedTo;
        // A newer client is in the store (told after each location).
        private bool _updateOffered;

        /// <summary>
        /// The answers to a screen's request, or null when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerScreens(Player player, int type, int number, WireMessage request)
        {
            switch (type)
            {
                case RequestVisitPlayer:
                    Player visited = FindVisited(request);
                    if (visited == null)
                    {
                        return Fail(number, "no such player");
                    }
                    // VisitPlayerResponse: location 1 (as the player's own location is sent), character with clan info 2,
                    // customize items 3 (none), the visitor's own info 4 (resources 1, capacities 2: none; throne level 3: 1), trophies 5 (none).
                    WireWriter location = new WireWriter()
                            .Int(6, 0)
                            .Int(7, visited.Experience)
                            .Int(8, 1)
                            .Int(10, visited.WorkersCount);
                    AddLocationContent(visited, location);
                    return new List<WireWriter> { Header(ResponseVisitPlayer, number).Message(VisitPlayerResponseField, new WireWriter()
                            .Message(1, location)
                            .Message(2, new WireWriter().Message(1, Character(visited, null)))
                            .Message(3, new WireWriter())
                            .Message(4, new WireWriter().Message(1, new WireWriter()).Message(2, new WireWriter()).Int(3, 1))
                            .Message(5, new WireWriter())) };
                case RequestGetPlayerProfile:
                    Player profiled = FindVisited(request);
                    if (profiled == null)
                    {
                        return Fail(number, "no such player");
                    }
                    // PlayerProfileResponse: profile data 1 (empty), character with clan info 2 (character 1).
                    WireWriter profile = new WireWriter()
                            .Message(1, new WireWriter())
                            .Message(2, new WireWriter().Message(1, Character(profiled, null)));
                    return new List<WireWriter> { Header(ResponsePlayerProfile, number).Message(PlayerProfileResponseField, profile) };
                case RequestGetBattleHistory:
                    return new List<WireWriter> { Header(ResponseAttackLog, number).Message(BattleHistoryResponseField, new WireWriter()) };
                case RequestValidateCaptcha:
                    // ValidateCaptchaRequest: slot ids 1 (the tiers picked). The right one passes: no state is left.
                    WireMessage answer = request.GetMessage(ValidateCaptchaRequestField);
                    if (answer != null && answer.GetInts(1).Contains(DefaultWeaponTierId))
                    {
                        _captchaRequired.Remove(player.GameId);
                    }
                    return new List<WireWriter> { CaptchaState(player, ResponseCaptchaValidation, number) };
                case RequestSetRateMeState:
                    // RateMeStateRequest: state 1.
                    WireMessage rateMe = request.GetMessage(RateMeStateRequestField);
                    _rateMeStates[player.GameId] = rateMe == null ? new byte[0] : rateMe.GetBytes(1) ?? new byte[0];
                    return new List<WireWriter> { Header(ResponseEmpty, number) };
            }

            return null;
        }

        /// <summary>
        /// RATE_ME_REQUEST after the location: the state the player's client last sent (RateMeStateResponse:
        /// state 1; empty before the first).
        /// </summary>
        private WireWriter RateMeStateAfterLocation(Player player)
        {
            byte[] state;
            _rateMeStates.TryGetValue(player.GameId, out state);
            return Header(ResponseRateMeRequest, 0).Message(RateMeStateResponseField, new WireWriter().Bytes(1, state ?? new byte[0]));
        }

        /// <summary>
        /// The server stops at that time (unix seconds; 0: no stop planned); each client is told after its location.
        /// </summary>
        public void PlanStop(int stopTime)
        {
            lock (_lock)
            {
                _plannedStopTime = stopTime;
            }
        }

        /// <summary>
        /// The players are moved to the server at that url (null: they stay here): an authorization is
        /// answered with its url to save and go to.
        /// </summary>
        public void MovePlayersTo(string url)
        {
            lock (_lock)
            {
                _movedTo = url;
            }
        }

        /// <summary>
        /// CHANGE_SERVER_URL (ChangeServerUrlResponse: urls 1) while the players are moved, else null.
        /// </summary>
        private byte[] MovedAuthorization(int number)
        {
            return _movedTo == null ? null : new WireWriter().Message(1, Header(ResponseChangeServerUrl, number)
                    .Message(ChangeServerUrlResponseField, new WireWriter().String(1, _movedTo))).ToArray();
        }

        /// <summary>
        /// A newer client is in the store (or no longer, with false).
        /// </summary>
        public void OfferUpdate(bool offered)
        {
            lock (_lock)
            {
                _updateOffered = offered;
            }
        }

        /// <summary>
        /// The player (game id) must pass a captcha: it is asked after each location until answered right.
        /// </summary>
        public void RequireCaptcha(int gameId)
        {
            lock (_lock)
            {
                _captchaRequired.Add(gameId);
            }
        }

        /// <summary>
        /// What follows the location for the screens: the planned stop (SHUTDOWN_SERVER, ServerPlannedStopResponse:
        /// stop time 1), a required captcha's state, a newer client in the store and the tutorial's state.
        /// </summary>
        private void AddScreensAfterLocation(Player player, WireWriter pack)
        {
            if (_plannedStopTime > Now())
            {
                pack.Message(1, Header(ResponseShutdownServer, 0).Message(ServerPlannedStopResponseField, new WireWriter().Int(1, _plannedStopTime)));
            }
            if (_captchaRequired.Contains(player.GameId))
            {
                pack.Message(1, CaptchaState(player, ResponseCaptchaState, 0));
            }
            if (_updateOffered)
            {
                // CLIENT_VERSION_CONTROL again (ClientVersionInfoResponse: info 1; ClientVersionInfo: update available 4).
                pack.Message(1, Header(ResponseClientVersionControl, 0).Message(ClientVersionInfoResponseField, new WireWriter().Message(1, new WireWriter().Bool(4, true))));
            }
            AddTutorialAfterLocation(player, pack);
        }

        /// <summary>
        /// CaptchaDebuffStateResponse: the state 1 while a captcha is required (CaptchaDebuffState: no penalty 1,
        /// the question 2: id 1, answers 2 = equipment tier ids); none once it is passed.
        /// </summary>
        private WireWriter CaptchaState(Player player, int type, int number)
        {
            WireWriter response = new WireWriter();
            if (_captchaRequired.Contains(player.GameId))
            {
                response.Message(1, new WireWriter()
                        .Int(1, 0)
                        .Message(2, new WireWriter().Int(1, CaptchaQuestionId).Int(2, DefaultWeaponTierId)));
            }
            return Header(type, number).Message(CaptchaDebuffStateResponseField, response);
        }

        /// <summary>
        /// CaptchaSettings: attempts 1, questions 4 (id 1, LID 2), seconds between answers 5. ServerStopMessageSettings:
        /// battles stop 1 and the alert shows 2 that many seconds before the stop (no time shifts by country 3).
        /// </summary>
        public static void WriteScreensSettings(WireWriter package)
        {
            package.Message(ServerStopSection, new WireWriter().Int(1, 600).Int(2, 3600));
            package.Message(CaptchaSection, new WireWriter()
                    .Int(1, 3)
                    .Message(4, new WireWriter().Int(1, CaptchaQuestionId).String(2, "LID.Captcha.Question.DefaultWeapon"))
                    .Int(5, 0));
            WriteTutorialSettings(package);
            WriteRandomUnitSettings(package);
        }

        /// <summary>
        /// GlobalSettings.RateMeDialogSettings: a rating from 1 up to the store 1, a day between showings
        /// 2, battles after a low rating on an older build 3, showings at most 4, the first showing after
        /// a win at the last plain travel point or beyond 5, enabled 6.
        /// </summary>
        public static WireWriter RateMeDialogSettings()
        {
            return new WireWriter()
                    .Int(1, RateMeMinRatingForStore)
                    .Int(2, 86400)
                    .Int(3, 3)
                    .Int(4, 3)
                    .Int(5, TravelPointsCount)
                    .Bool(6, true);
        }

        /// <summary>
        /// The player a visit or profile request names (VisitPlayerRequest: player id 1).
        /// </summary>
        private Player FindVisited(WireMessage request)
        {
            WireMessage visit = request.GetMessage(VisitPlayerRequestField);
            int playerId = visit == null ? 0 : (int) visit.GetInt(1);
            return _playersByDevice.Values.FirstOrDefault(p => p.GameId == playerId);
        }
    }
}
