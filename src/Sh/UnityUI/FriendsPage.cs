using System.Collections.Generic;
using Sh.Clans;
using UnityEngine;

namespace Sh.UnityUI
{
/// <summary>
/// Friends page of the rating dialog: the player's friends (with the player) by rating, as the
/// friends manager keeps them; refreshed whenever their info is updated.
/// </summary>
public class FriendsPage : AbstractRatingPage {
    [SerializeField]
    private CharactersRatingCarousel _friendsCarousel;

    [SerializeField]
    private GameObject _noFriends;

    [SerializeField]
    private GameObject _rewardAnimationPoint;

    /// <summary>
    /// Where the friends gifts' rewards fly to while this page is shown.
    /// </summary>
    public GameObject RewardAnimationPoint { get { return _rewardAnimationPoint; } }

    private void OnEnable() {
        Main.Instance.Session.FriendsManager.OnFriendsInfoUpdated += Refresh;
        Refresh();
    }

    private void OnDisable() {
        Main.Instance.Session.FriendsManager.OnFriendsInfoUpdated -= Refresh;
    }

    /// <summary>
    /// The friends are already sorted by rating, so a friend's place is its position in the list.
    /// </summary>
    private void Refresh() {
        var entries = new List<RatingTopCharacterContainerDefault.RatingEntry>();
        foreach (var friend in Main.Instance.Session.FriendsManager.Friends) {
            var info = friend.FriendInfo;
            var extension = new RatingTopCharacterContainerDefault.Extension {
                Character = info.Character,
                ClanData = info.HasClanInfo ? new ClanData(info.ClanInfo) : null
            };
            entries.Add(new RatingTopCharacterContainerDefault.RatingEntry(extension) { Place = entries.Count + 1 });
        }

        _noFriends.SetActive(entries.Count == 0);
        _friendsCarousel.Init(entries);
    }
}
}
