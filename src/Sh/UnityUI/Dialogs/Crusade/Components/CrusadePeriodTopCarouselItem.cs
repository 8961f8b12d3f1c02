/*
 * Drives one slot of the crusade top carousel, which can be a player row, a reward tier row or an
 * empty spacer. ItemData decides the kind: Init checks Player first, then Reward, and treats an
 * entry with neither as a spacer. The player and reward panels are created from prefabs the first
 * time they are needed and then reused by hiding and showing them, so a slot can switch kind when
 * it is given new data. The slot's preferred height is the prefab's own height for content and
 * _layoutHeightAsSpacing for spacers.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Crusade;
using Sh.Settings;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Sh.UnityUI.Dialogs.Crusade.Components
{
    public class CrusadePeriodTopCarouselItem : CarouselItem<CrusadePeriodTopCarouselItem.ItemData>
    {
        [SerializeField] private CrusadePeriodTopPlayerPanel _playerPanelPrefab;
        [SerializeField] private CrusadePeriodRewardPanel _rewardsPanelPrefab;
        [SerializeField] private LayoutElement _layoutElement;

        [SerializeField] private float _layoutHeightAsSpacing;

        public class ItemData
        {
            /// <summary>
            /// Upper end of the place range shown for a reward entry. Only the reward constructor
            /// sets it.
            /// </summary>
            public int MaxRewardPlace { get; private set; }
            public CrusadeTopPlayer Player { get; private set; }
            public TopPlaceReward Reward { get; private set; }
            
            private ItemData() {}

            public ItemData(CrusadeTopPlayer player)
            {
                Player = player;
            }

            public ItemData(TopPlaceReward reward, int maxPlace)
            {
                Reward = reward;
                MaxRewardPlace = maxPlace;
            }

            /// <summary>
            /// Returns an entry with Player and Reward both null, which Init renders as a spacer.
            /// </summary>
            public static ItemData CreateForSpacing()
            {
                return new ItemData();
            }
        }

        public class CrusadeTopPlaceReward
        {
            public IntRange Places { get; private set; }
            public List<Reward> RewardsList { get; private set; }
            
            private CrusadeTopPlaceReward() {}

            /// <summary>
            /// Turns a tier's starting place and the given last place into a range, so Place 11
            /// with maxPlace 20 gives 11 to 20. The rewards are copied into a new list.
            /// </summary>
            public static CrusadeTopPlaceReward Create(TopPlaceReward source, int maxPlace)
            {
                var x = new CrusadeTopPlaceReward();
                x.Places = new IntRange(source.Place, maxPlace);
                x.RewardsList = source.RewardsList.ToList();
                return x;
            }
        }

        public override ItemData Data { get; protected set; }

        private CrusadePeriodTopPlayerPanel _playerPanel;
        private CrusadePeriodRewardPanel _rewardsPanel;
        private float _defaultLayoutSpacing;

        protected void Awake()
        {
            // The height set in the prefab is remembered before any Init changes it, so content
            // slots can return to it after being a spacer.
            _defaultLayoutSpacing = _layoutElement.preferredHeight;
        }

        public override void Init(ItemData data)
        {
            Data = data;

            if (data.Player != null)
            {
                // The other panel is hidden first because a reused slot may still be showing it.
                HideRewards();
                ShowLeader();
                _layoutElement.preferredHeight = _defaultLayoutSpacing;
            }
            else if (data.Reward != null)
            {
                HideLeaders();
                ShowRewards();
                _layoutElement.preferredHeight = _defaultLayoutSpacing;
            }
            else
            {
                Clear();
                _layoutElement.preferredHeight = _layoutHeightAsSpacing;
            }
        }

        public override void Clear()
        {
            HideLeaders();
            HideRewards();
        }

        private void ShowLeader()
        {
            if (_playerPanel == null)
            {
                _playerPanel = Instantiate(_playerPanelPrefab, transform, false);
                _playerPanel.GetComponent<RectTransform>().SetAnchorsToFullRect();
            }
            
            _playerPanel.Show(Data.Player);
        }

        private void HideLeaders()
        {
            if (_playerPanel != null)
            {
                _playerPanel.Hide();
            }
        }

        private void ShowRewards()
        {
            if (_rewardsPanel == null)
            {
                _rewardsPanel = Instantiate(_rewardsPanelPrefab, transform, false);
                _rewardsPanel.GetComponent<RectTransform>().SetAnchorsToFullRect();
            }
            
            // The displayed range is built from this entry's own start place and MaxRewardPlace.
            _rewardsPanel.Show(CrusadeTopPlaceReward.Create(Data.Reward, Data.MaxRewardPlace));
        }

        private void HideRewards()
        {
            if (_rewardsPanel != null)
            {
                _rewardsPanel.Hide();
            }
        }
    }
}
