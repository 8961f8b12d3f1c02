/*
 * Tooltip that lists clan-war score entries grouped by activity type, under a resource or rating
 * header and with the matching icon on each row. The rating variant is also flipped horizontally
 * after its rows are built.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;
using ClanWarActivityType = Sh.Settings.ClanWarsSettings.Types.ClanWarActivityType;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanWarResult
{
    public class ClanWarResultTooltip : BaseTooltip
    {
        [SerializeField]
        private Text _headerText;
        [SerializeField]
        private Sprite _clanResourceIcon;
        [SerializeField]
        private Sprite _clanRatingIcon;
        [SerializeField]
        private ClanWarResultTooltipScoreItem _scoreItemPrefab;
        [SerializeField]
        private Transform _itemsRoot;

        internal void InitForClanResources(System.Collections.ObjectModel.ReadOnlyCollection<ClanWarScoresResult.Types.ActivityScoreValue> clanResourceList)
        {
            _headerText.text = Localization.Get("LID.ClanWarResult.Tooltip.ResourceTitle");
            RefreshItems(clanResourceList, _clanResourceIcon);
        }

        internal void InitForClanRating(System.Collections.ObjectModel.ReadOnlyCollection<ClanWarScoresResult.Types.ActivityScoreValue> clanRatingsList)
        {
            _headerText.text = Localization.Get("LID.ClanWarResult.Tooltip.RatingTitle");
            RefreshItems(clanRatingsList, _clanRatingIcon);
            FlipHorizontal();
        }

        /// <summary>
        /// Groups entries by activity type, counting them and summing their values, then
        /// instantiates one row per type under _itemsRoot. Example: two ATTACK entries of 5 and 7
        /// become one row with count 2 and value 12.
        /// </summary>
        private void RefreshItems(IList<ClanWarScoresResult.Types.ActivityScoreValue> list, Sprite icon)
        {
            var ratingDict = new Dictionary<ClanWarActivityType, ScoreItem>();
            for (int i = 0; i < list.Count; i++)
            {
                if (!ratingDict.ContainsKey(list[i].ActivityType))
                {
                    ratingDict.Add(list[i].ActivityType, new ScoreItem());
                }
                ratingDict[list[i].ActivityType].Count++;
                ratingDict[list[i].ActivityType].TotalValue += list[i].Value;
            }

            foreach (var elem in ratingDict)
            {
                var item = Instantiate(_scoreItemPrefab);
                item.transform.SetParent(_itemsRoot, false);
                item.Init(elem.Key, elem.Value.Count, elem.Value.TotalValue, icon);
            }
        }

        /// <summary>
        /// A class, not a struct, so the count and total updates through the dictionary indexer
        /// change the stored instance in place.
        /// </summary>
        private class ScoreItem
        {
            public int Count = 0;
            public int TotalValue = 0;
        }
    }
}
