// Stand-in for the game's server (not the real product): the players' top that the rating dialog
// asks for (GET static/get_players_top?locale=...): every player of this server, highest rating
// first (each has the starting rating, so by game id), with no change of place. A platform account
// checked by a player's client belongs to the first game that checked it: that game has it linked.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // The top's path (GET, BaseRequest GET_PLAYERS_TOP in lower case); its answer comes as
        // FIND_OPONENTS, the type the client's handler of the top is registered under.
        private const string PlayersTopPath = "static/get_players_top";
        private const int ResponsePlayersTop = 208;
        private const int PlayersTopResponseField = 701;
        // BaseRequest.Types.Type / BaseResponse.Types.Type and the extension fields of the accounts
        private const int RequestCheckAccounts = 61;
        private const int ResponseCheckAccounts = 28;
        private const int ResponseLinkGame = 32;
        private const int CheckAccountsRequestField = 141;
        private const int CheckAccountsResponseField = 142;
        private const int LinkGameResponseField = 143;

        // The game each platform account (by its type and identifier) is linked to.
        private readonly Dictionary<string, int> _accountGames = new Dictionary<string, int>();

        /// <summary>
        /// CHECK_ACCOUNTS (CheckAccountsRequest: identifier 1, account type 2): the game the account belongs to
        /// (CheckAccountsResponse: game id 1); an account no game has yet is linked to the asking player's, which
        /// LINK_GAME tells first (LinkGameResponse: the account 1, AccountData: type 1, identifier 2, account 4). Null for
        /// any other request.
        /// </summary>
        private List<WireWriter> AnswerProfiles(Player player, int type, int number, WireMessage request)
        {
            if (type != RequestCheckAccounts)
            {
                return null;
            }

            WireMessage account = request.GetMessage(CheckAccountsRequestField) ?? new WireMessage();
            string key = account.GetInt(2) + ":" + account.GetString(1);
            List<WireWriter> answers = new List<WireWriter>();
            int gameId;
            if (!_accountGames.TryGetValue(key, out gameId))
            {
                gameId = _accountGames[key] = player.GameId;
                answers.Add(Header(ResponseLinkGame, 0).Message(LinkGameResponseField, new WireWriter()
                        .Message(1, new WireWriter().Int(1, account.GetInt(2)).String(2, account.GetString(1) ?? string.Empty).String(4, account.GetString(1) ?? string.Empty))));
            }
            answers.Add(Header(ResponseCheckAccounts, number).Message(CheckAccountsResponseField, new WireWriter().Int(1, gameId)));
            return answers;
        }

        /// <summary>
        /// PlayersTopResponse: locale 1 (as asked), the characters 2 (CharactersWithClansInfo: characters 1,
        /// each CharacterWithClan: character 1), entries 3 (character id 1, scores 2, place change 3).
        /// </summary>
        private WireWriter PlayersTop(string locale)
        {
            List<Player> players = _playersByDevice.Values.OrderBy(player => player.GameId).ToList();
            WireWriter characters = new WireWriter();
            WireWriter top = new WireWriter().String(1, locale ?? string.Empty);
            foreach (Player player in players)
            {
                characters.Message(1, new WireWriter().Message(1, Character(player, null)));
            }
            top.Message(2, characters);
            foreach (Player player in players)
            {
                top.Message(3, new WireWriter().Int(1, player.GameId).Int(2, 0).Int(3, 0));
            }
            return Header(ResponsePlayersTop, 0).Message(PlayersTopResponseField, top);
        }
    }
}
