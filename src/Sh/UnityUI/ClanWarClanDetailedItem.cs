using static Sh.ServerInteraction.ClanInfo.Types;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {
/// <summary>
/// One row of the detailed clan list: clan name with emblem and its rating in the war; the
/// player's own clan is marked.
/// </summary>
public class ClanWarClanDetailedItem : MonoBehaviour {
    [SerializeField]
    private ClanNameWithEmblem _clanInfo;
    [SerializeField]
    private Text _ratingLabel;
    [SerializeField]
    private GameObject _ownClanMark;

    public void Init(int clanId, string clanName, ClanEmblem emblem, int rating) {
        _clanInfo.Init(clanName, emblem);
        _ratingLabel.text = rating.ToString();
        var playerClan = Main.Instance.Session.ClanManager.GetPlayerClanSafe();
        _ownClanMark.SetActive(playerClan != null && playerClan.Id == clanId);
    }
}
}
