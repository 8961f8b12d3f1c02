// Stand-in for the game's server (not the real product): an HTTP server on 127.0.0.1 that answers
// the client's requests from a small state of players and sessions.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text.Json;

namespace Server
{
    /// <summary>
    /// Usage: Server &lt;port&gt; &lt;settings file&gt;. POST / takes one BaseRequest and answers with
    /// BaseResponse messages (field 1, repeated); GET /settings answers with the settings file;
    /// POST /client_errors takes the client's error reports.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "--write-settings")
            {
                File.WriteAllBytes(args[1], SettingsFile.Build());
                GameServer.WriteWaypoints(Path.GetDirectoryName(Path.GetFullPath(args[1])));
                return 0;
            }

            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Server <port> <settings file> | Server --write-settings <file>");
                return 2;
            }

            GameServer server = new GameServer(int.Parse(args[0]), File.ReadAllBytes(args[1]));
            server.Start();
            Console.WriteLine("Server: listening on " + server.Url);
            server.Wait();
            return 0;
        }
    }

    public partial class GameServer
    {
        // BaseRequest.Types.Type
        private const int RequestPing = 1;
        private const int RequestAuthorize = 3;
        private const int RequestLocation = 4;
        // BaseResponse.Types.Type
        private const int ResponseStatus = 1;
        private const int ResponseError = 3;
        private const int ResponseAuthorize = 4;
        private const int ResponseAuthorizeFail = 5;
        private const int ResponseLocation = 6;
        private const int ResponseEmpty = 200;
        // Extension fields
        private const int AuthorizeRequestField = 101;
        private const int AuthorizationResponseField = 101;
        private const int ErrorResponseField = 103;
        private const int LocationResponseField = 200;

        private const int NewPlayerWorkers = 5;

        private readonly HttpListener _listener = new HttpListener();
        private readonly byte[] _settings;
        private readonly Dictionary<string, Player> _playersByDevice = new Dictionary<string, Player>();
        private readonly Dictionary<string, Player> _playersBySession = new Dictionary<string, Player>();
        private readonly object _lock = new object();
        private int _lastGameId;
        private int _lastTicket;

        public string Url { get; }

        public GameServer(int port, byte[] settings)
        {
            _settings = settings;
            Url = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Url);
        }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        public void Wait()
        {
            Console.CancelKeyPress += (sender, e) => _listener.Stop();
            while (_listener.IsListening)
            {
                System.Threading.Thread.Sleep(200);
            }
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                // The listener was stopped.
                return;
            }

            try
            {
                byte[] answer;
                lock (_lock)
                {
                    answer = Answer(context.Request);
                }

                context.Response.ContentType = "application/octet-stream";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine("Server: bad request: " + e.Message);
                context.Response.StatusCode = 400;
            }

            context.Response.Close();
        }

        private byte[] Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath.Trim('/');

            if (request.HttpMethod == "GET" && path == "settings")
            {
                Console.WriteLine("Server: settings, " + _settings.Length + " bytes");
                return _settings;
            }

            if (request.HttpMethod == "GET" && path.StartsWith(ResourcesPath + "ResourcesManifest_"))
            {
                return ResourcesManifest();
            }

            if (request.HttpMethod == "POST" && path == "client_errors")
            {
                return ClientError(request);
            }

            if (request.HttpMethod == "GET" && path == ClansTopPath)
            {
                return new WireWriter().Message(1, ClansTop(request.QueryString["locale"])).ToArray();
            }

            if (request.HttpMethod == "GET" && path == ClanWarTopPath)
            {
                return new WireWriter().Message(1, ClanWarTop(request.QueryString["locale"])).ToArray();
            }

            if (request.HttpMethod == "GET" && path == PlayersTopPath)
            {
                return new WireWriter().Message(1, PlayersTop(request.QueryString["locale"])).ToArray();
            }

            if (request.HttpMethod != "POST" || path != string.Empty)
            {
                throw new InvalidDataException("no such resource: " + request.HttpMethod + " " + request.Url.AbsolutePath);
            }

            MemoryStream body = new MemoryStream();
            request.InputStream.CopyTo(body);
            WireMessage message = WireMessage.Parse(body.ToArray());
            int type = (int) message.GetInt(1, RequestPing);
            int number = (int) message.GetInt(2);
            string sessionId = message.GetString(3);
            Console.WriteLine("Server: request type " + type + " #" + number);

            WireWriter response;
            if (type == RequestAuthorize)
            {
                byte[] moved = MovedAuthorization(number);
                if (moved != null) return moved;
                response = Authorize(message.GetMessage(AuthorizeRequestField), number);
                // With the authorization comes where the client's resources are.
                return new WireWriter().Message(1, ClientVersion()).Message(1, response).ToArray();
            }
            else
            {
                Player player;
                if (sessionId == null || !_playersBySession.TryGetValue(sessionId, out player))
                {
                    response = Error(number, "no session");
                }
                else if (type == RequestLocation)
                {
                    // The location's command pack: after the location come the states the client
                    // takes once the location is loaded (they go to the default handlers).
                    WireWriter pack = new WireWriter();
                    foreach (WireWriter answer in ProgressAfterLocation(player, 0))
                    {
                        pack.Message(1, answer);
                    }
                    pack.Message(1, TrophyState(player, ResponseTrophyState, 0));
                    pack.Message(1, TravelMapAfterLocation(player));
                    pack.Message(1, RateMeStateAfterLocation(player));
                    AddScreensAfterLocation(player, pack);
                    AddRandomEventAfterLocation(player, pack);
                    AddPlayerClanAfterLocation(player, pack);
                    RefundsAfterLocation(player).ForEach(refund => pack.Message(1, refund));
                    byte[] location = LocationWithFestivals(player, number);
                    byte[] rest = pack.ToArray();
                    byte[] all = new byte[location.Length + rest.Length];
                    Buffer.BlockCopy(location, 0, all, 0, location.Length);
                    Buffer.BlockCopy(rest, 0, all, location.Length, rest.Length);
                    return all;
                }
                else if (type == RequestPing)
                {
                    response = Header(ResponseStatus, number);
                }
                else
                {
                    List<WireWriter> answers = AnswerSocial(player, type, number, message) ?? AnswerEvents(player, type, number, message) ?? AnswerLocation(player, type, number, message) ?? AnswerProgress(player, type, number, message) ?? AnswerBattles(player, type, number, message) ?? AnswerItems(player, type, number, message) ?? AnswerTrophies(player, type, number, message) ?? AnswerGemstones(player, type, number, message) ?? AnswerCraft(player, type, number, message) ?? AnswerScreens(player, type, number, message) ?? AnswerProfiles(player, type, number, message) ?? AnswerRunes(player, type, number, message) ?? AnswerScouting(player, type, number, message);
                    if (answers != null)
                    {
                        WireWriter all = new WireWriter();
                        foreach (WireWriter answer in answers)
                        {
                            all.Message(1, answer);
                        }
                        AddNewSocialAnswers(player, all);
                        AddTutorialAnswers(player, type, all);
                        return all.ToArray();
                    }
                    // A request this stand-in does not know yet is logged and answered EMPTY (which the
                    // client accepts and ignores), so that the game goes on; an error would stop it.
                    Console.WriteLine("Server: request type " + type + " is not served, answered EMPTY");
                    response = Header(ResponseEmpty, number);
                }
            }

            return new WireWriter().Message(1, response).ToArray();
        }

        /// <summary>
        /// The client's error report: deflated JSON; the server logs its message.
        /// </summary>
        private static byte[] ClientError(HttpListenerRequest request)
        {
            using (DeflateStream inflater = new DeflateStream(request.InputStream, CompressionMode.Decompress))
            using (JsonDocument report = JsonDocument.Parse(inflater))
            {
                JsonElement message;
                Console.WriteLine("Server: client error report: " +
                                  (report.RootElement.TryGetProperty("message", out message) ? message.GetString() : "(no message)"));
            }

            return new byte[0];
        }

        private WireWriter Authorize(WireMessage authorize, int number)
        {
            string deviceId = authorize != null ? authorize.GetString(1) : null;
            if (string.IsNullOrEmpty(deviceId))
            {
                return Header(ResponseAuthorizeFail, number);
            }

            Player player;
            if (!_playersByDevice.TryGetValue(deviceId, out player))
            {
                player = new Player(++_lastGameId, Now());
                _playersByDevice[deviceId] = player;
                Console.WriteLine("Server: new player, game " + player.GameId);
            }

            if (player.SessionId != null)
            {
                _playersBySession.Remove(player.SessionId);
            }

            player.SessionId = Guid.NewGuid().ToString("N");
            _playersBySession[player.SessionId] = player;

            return Header(ResponseAuthorize, number).Message(AuthorizationResponseField, new WireWriter()
                    .Int(1, player.GameId)
                    .String(2, player.SessionId)
                    .Int(3, player.RegistrationTime));
        }

        private WireWriter Location(Player player, int number)
        {
            WireWriter location = new WireWriter()
                    .Int(6, 0)
                    .Int(7, player.Experience)
                    .Int(8, 1)
                    .Int(10, player.WorkersCount);
            AddCraftContent(player, location);
            AddLocationContent(player, location);
            AddGemstoneContent(player, location);
            AddRuneContent(player, location);
            WireWriter character = new WireWriter()
                    .Int(1, player.GameId)
                    .String(2, player.Name)
                    .Int(3, 1)
                    .Int(4, 0)
                    .Int(5, ThroneGrade(player));

            // The player's extended info: when the game was created (1), not in PvP yet (2).
            WireWriter extendedInfo = new WireWriter()
                    .Int(1, player.RegistrationTime)
                    .Bool(2, false);

            return Header(ResponseLocation, number).Message(LocationResponseField, new WireWriter()
                    .Message(1, location)
                    .Int(2, Now())
                    .Message(3, character)
                    .Message(4, extendedInfo)
                    .Message(5, GoldOfferState(player)));
        }

        private WireWriter Error(int number, string text)
        {
            Console.WriteLine("Server: error: " + text);
            return Header(ResponseError, number).Message(ErrorResponseField, new WireWriter()
                    .String(1, text)
                    .String(2, "T" + ++_lastTicket));
        }

        private static WireWriter Header(int type, int number)
        {
            return new WireWriter().Int(1, type).Int(2, number).Int(3, Now());
        }

        private static int Now()
        {
            return (int) DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        private class Player
        {
            public readonly int GameId;
            public readonly int RegistrationTime;
            public readonly string Name;
            public int WorkersCount = NewPlayerWorkers;
            public readonly int Experience = 0;
            public string SessionId;

            public Player(int gameId, int registrationTime)
            {
                GameId = gameId;
                RegistrationTime = registrationTime;
                Name = "Player" + gameId;
            }
        }
    }
}
