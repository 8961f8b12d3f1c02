/*
 * Fills one results row with the place and a trailing dot, the clan's name and emblem, and the
 * score, and tints the place label by rank.
 */
using System;
using System.Collections.Generic;
using Sh;
using static Sh.ServerInteraction.ClanInfo.Types;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {
public class ClanWarClanScoreItem : MonoBehaviour {
    /// <summary>
    /// Colors for places 1 to 3 in order; any later place is shown in white.
    /// </summary>
    private static readonly List<Color> _placeToColorScheme = new List<Color> {
        "E3AB00".HexToColor(),
        "84A9B6".HexToColor(),
        "FE8041".HexToColor()
    };
    
    [SerializeField]
    private Text _placeLabel;
    [SerializeField]
    private ClanNameWithEmblem _clanInfo;
    [SerializeField]
    private Text _scoreLabel;

    public void Init(string clanName, ClanEmblem emblem, int score, int place) {
        // Places must be 1-based, so zero or a negative value throws before any label is changed.
        if (place <= 0) {
            throw new Exception($"Place must be positive integer, got {place}");
        }
        _placeLabel.text = $"{place}.";
        // Place 2 takes the color at index 1, and place 4 goes past the three colors and gets
        // white.
        _placeLabel.color = place <= _placeToColorScheme.Count ? _placeToColorScheme[place - 1] : Color.white;
        _clanInfo.Init(clanName, emblem);
        _scoreLabel.text = score.ToString();
    }
}
}
