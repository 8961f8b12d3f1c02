/*
 * Builds the player's Facebook friends list, ranked by rating. RequestFriends hooks the Facebook
 * account-info and account-link events and starts at once if already logged in. A request pages
 * through the Facebook friends graph 50 at a time, collecting the ids of friends who have the game
 * installed, then sends them to the game server. The server's answer replaces the list, the player
 * is added, entries are sorted by rating and OnFriendsInfoUpdated is raised. A coroutine re-sends
 * the Facebook request after 180 seconds unless a graph callback stops it first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using JetBrains.Annotations;
using Sh.ServerInteraction;
using UnityEngine;

namespace Sh
{
    public class FriendsManager
    {
        private bool _facebookFriendsInitialized;
        private const int FacebookFriendsPageLimit = 50;
        /// <summary>
        /// Seconds the repeat coroutine waits before re-sending the Facebook request.
        /// </summary>
        private const int RepeatFacebookFriendsRequestInterval = 180;
        
        /// <summary>
        /// Merged, filtered and rating-sorted list exposed through Friends and used by GetPlace.
        /// </summary>
        private readonly List<FindFriendsResponse.Types.SocialFriend> _friends = new List<FindFriendsResponse.Types.SocialFriend>();
        
        /// <summary>
        /// Last friend list returned by the server, copied by SetFriendsInfoFacebook.
        /// </summary>
        private readonly List<FindFriendsResponse.Types.SocialFriend> _friendsFacebook = 
            new List<FindFriendsResponse.Types.SocialFriend>();

        /// <summary>
        /// Ids collected across all pages of one request; cleared when a new request starts.
        /// </summary>
        private readonly List<string> _friendsIds = new List<string>();
        private bool _disposed;
        private IEnumerator _repeatFacebookFriendsRequestCoroutine;

        public List<FindFriendsResponse.Types.SocialFriend> Friends
        {
            get { return _friends; }
        }

        public event Action OnFriendsInfoUpdated;

        public bool IsInitialized()
        {
            return _facebookFriendsInitialized;
        }

        public void RequestFriends()
        {
            // Removing before adding keeps a single subscription per handler, however often
            // RequestFriends is called.
            FacebookManager.AccountInfoGot -= OnFacebookAccountInfoGot;
            FacebookManager.AccountInfoGot += OnFacebookAccountInfoGot;
            
            LinkGameCommand.OnAccountSuccessfullyLinked -= OnAccountSuccessfullyLinked;
            LinkGameCommand.OnAccountSuccessfullyLinked += OnAccountSuccessfullyLinked;

            // When already logged in with a known account id, the handler runs now instead of
            // waiting for the event.
            if (FacebookManager.IsLoggedIn() &&
                !string.IsNullOrEmpty(FacebookManager.CurrentFacebookAccountId))
            {
                OnFacebookAccountInfoGot();
            }
        }
        
        private void OnAccountSuccessfullyLinked(AccountData accountData)
        {
            // Only a newly linked Facebook account triggers a fetch, and nothing happens after
            // Dispose.
            if (_disposed || accountData.Type != AccountType.FACEBOOK)
            {
                return;
            }
            
            RequestFriendsFromFacebook();
        }
        
        private void OnFacebookAccountInfoGot()
        {
            if (_disposed)
            {
                return;
            }
            
            // Friends are fetched only when the current Facebook account is linked to this game
            // account.
            if (!AccountsManager.Instance.IsLinkedAccount(
                AccountType.FACEBOOK, FacebookManager.CurrentFacebookAccountId))
                return;
            RequestFriendsFromFacebook();
        }
        
        /// <summary>
        /// Unsubscribes both events, stops any pending repeat and sets _disposed so both event
        /// handlers ignore later calls.
        /// </summary>
        public void Dispose()
        {
            FacebookManager.AccountInfoGot -= OnFacebookAccountInfoGot;
            LinkGameCommand.OnAccountSuccessfullyLinked -= OnAccountSuccessfullyLinked;
            
            if (_repeatFacebookFriendsRequestCoroutine != null)
            {
                Main.Instance.StopCoroutine(_repeatFacebookFriendsRequestCoroutine);
                _repeatFacebookFriendsRequestCoroutine = null;
            }
            
            _disposed = true;
        }

        public int GetPlace(int friendGameId)
        {
            // Returns a 1-based place in the rating-sorted list. A missing id gives 0 because
            // FindIndex returns -1, while the top entry gives 1.
            return Friends.FindIndex(friend => friend.FriendInfo.Character.Id == friendGameId) + 1;
        }
        
        private void SetFriendsInfoFacebook(IList<FindFriendsResponse.Types.SocialFriend> friends)
        {
            // Friends is emptied before the rebuild, so it reflects only the latest server answer
            // plus the player.
            Friends.Clear();
            _friendsFacebook.Clear();
            _friendsFacebook.AddRange(friends);
            _facebookFriendsInitialized = true;
            
            SetFriendsInfo();
        }
        
        private void SetFriendsInfo()
        {
            foreach (FindFriendsResponse.Types.SocialFriend friend in _friendsFacebook)
            {
                // Skips entries whose character id is already present.
                if (Friends.Any(item => item.FriendInfo.Character.Id == friend.FriendInfo.Character.Id))
                    continue;

                Friends.Add(friend);
            }

            // Entries with an empty character name are dropped.
            Friends.RemoveAll(friend => string.IsNullOrEmpty(friend.FriendInfo.Character.Name));
            
            // If no entry has character id Game.Id, one built from the session owner's character
            // and clan is added. This happens only when a session exists, the owner has a name and
            // a Facebook id is known.
            if (Friends.Find(friend => friend.FriendInfo.Character.Id == Game.Id) == null &&
                Main.Instance.Session != null && 
                !string.IsNullOrEmpty(Main.Instance.Session.Owner.Name) && 
                !string.IsNullOrEmpty(FacebookManager.CurrentFacebookAccountId))
            {
                var clanInfo = Main.Instance.Session.Owner.AsCharacterWithClanProto();
                Friends.Add(new FindFriendsResponse.Types.SocialFriend(
                    AccountType.FACEBOOK,
                    FacebookManager.CurrentFacebookAccountId,
                    clanInfo));
            }
            
            // Sorts descending by comparing B to A, so ratings 10, 30 and 20 end up as 30, 20, 10.
            Friends.Sort((friendA, friendB) => friendB.FriendInfo.Character.Rating.CompareTo(friendA.FriendInfo.Character.Rating));

            if (OnFriendsInfoUpdated != null)
            {
                OnFriendsInfoUpdated();
            }
        }
        
        private void RequestFriendsFromFacebook()
        {
            if (!FacebookManager.IsLoggedIn())
            {
                return;
            }

            // Each request restarts paging at offset 0 with an empty id list.
            _friendsIds.Clear();

            FacebookManager.RequestFriends(result => FacebookFriendsCallback(result, 0),
                FacebookFriendsPageLimit, 0);
            
            _repeatFacebookFriendsRequestCoroutine = RepeatFacebookFriendsRequestCoroutine();
            Main.Instance.StartCoroutine(_repeatFacebookFriendsRequestCoroutine);
        }

        private IEnumerator RepeatFacebookFriendsRequestCoroutine()
        {
            // After the wait the whole request is repeated, which starts another wait. Only a
            // graph callback or Dispose ends this chain.
            yield return new WaitForSeconds(RepeatFacebookFriendsRequestInterval);
            
            RequestFriendsFromFacebook();
        }

        /// <param name="result">FB graph response.</param>
        /// <param name="offset">FB graph "next" offset.</param>
        private void FacebookFriendsCallback(IGraphResult result, int offset)
        {
            // Any response, success or failure, cancels the pending repeat.
            if (_repeatFacebookFriendsRequestCoroutine != null)
            {
                Main.Instance.StopCoroutine(_repeatFacebookFriendsRequestCoroutine);
                _repeatFacebookFriendsRequestCoroutine = null;
            }

            // On any failure the ids gathered from earlier pages are still sent. For example, if
            // page one yields 12 ids and page two errors, those 12 go to the server.
            if (result == null || string.IsNullOrEmpty(result.RawResult) || !string.IsNullOrEmpty(result.Error))
            {
                RequestFacebookFriendsFromServer(_friendsIds);
                return;
            }

            IDictionary<string, object> resultDict = result.ResultDictionary;

            if (resultDict == null || resultDict.Count == 0 || !resultDict.ContainsKey("data"))
            {
                RequestFacebookFriendsFromServer(_friendsIds);
                return;
            }

            // The cast assumes "data" holds a List<object>.
            var data = (List<object>)result.ResultDictionary["data"];
            if (data == null || data.Count == 0)
            {
                RequestFacebookFriendsFromServer(_friendsIds);
                return;
            }

            foreach (object item in data)
            {
                var dictionary = (Dictionary<string, object>)item;
                object installed;
                // A friend is kept only if "installed" is present and is the boolean true.
                if (!dictionary.TryGetValue("installed", out installed) || !(installed is bool) || !(bool)installed)
                {
                    continue;
                }
            
                string id = GetDataValueForKey((Dictionary<string, object>)item, "id");
                if (!string.IsNullOrEmpty(id))
                {
                    _friendsIds.Add(id);
                }
            }

            // A "next" key under paging means more pages follow, and the offset grows by the page
            // size: 0, 50, 100. Otherwise the collected ids go to the server.
            if (resultDict.ContainsKey("paging") && resultDict["paging"] is IDictionary<string, object> &&
                ((IDictionary<string, object>)resultDict["paging"]).ContainsKey("next"))
            {
                int newOffset = offset + FacebookFriendsPageLimit;

                FacebookManager.RequestFriends(res => FacebookFriendsCallback(res, newOffset),
                    FacebookFriendsPageLimit, newOffset);
            }
            else
            {
                RequestFacebookFriendsFromServer(_friendsIds);
            }
        }
        
        private void RequestFacebookFriendsFromServer(IList<string> friendIds)
        {
            // While offline, the same call is queued in AfterLocationLoadedCommands with the same
            // list instance.
            if (!ServerConnector.Instance.IsOnline())
            {
                AfterLocationLoadedCommands.Instance.Add(() => RequestFacebookFriendsFromServer(friendIds));
                return;
            }

            // With no ids the server is not asked. An empty answer is applied directly, so the
            // manager still becomes initialized and raises the update, possibly listing only the
            // player.
            if (friendIds == null || friendIds.Count == 0)
            {
                SetFriendsInfoFacebook(new List<FindFriendsResponse.Types.SocialFriend>());
                return;
            }
            FindFriendsCommand.Send(
                AccountType.FACEBOOK,
                friendIds,
                SetFriendsInfoFacebook);
        }

        /// <summary>
        /// Returns an empty string for a missing key; the cast expects the value to be a string or
        /// null.
        /// </summary>
        private static string GetDataValueForKey([NotNull] IDictionary<string, object> dict, [NotNull] string key)
        {
            object outObj;
            
            return dict.TryGetValue(key, out outObj) ? (string) outObj : string.Empty;
        }
    }
}
