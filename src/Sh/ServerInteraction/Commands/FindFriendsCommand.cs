using System;
using System.Collections.Generic;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Finds the games of the player's friends on a social network; the answer goes to the one
    /// who asked.
    /// </summary>
    public static class FindFriendsCommand
    {
        private static Action<IList<FindFriendsResponse.Types.SocialFriend>> _onFriendsFound;

        public static void Send(AccountType accountType, IList<string> friendIds, Action<IList<FindFriendsResponse.Types.SocialFriend>> onFriendsFound)
        {
            _onFriendsFound = onFriendsFound;
            ServerConnector.Instance.Send(new ExtendedGameRequest<FindFriendsRequest>(BaseRequest.Types.Type.FIND_FRIENDS,
                FindFriendsRequest.Cmd, new FindFriendsRequest(accountType, friendIds)));
        }

        public static void Process(BaseResponse baseResponse)
        {
            FindFriendsResponse response = baseResponse.GetExtension(FindFriendsResponse.Cmd);
            if (_onFriendsFound != null)
            {
                _onFriendsFound(response.FriendsList);
            }
        }
    }
}
