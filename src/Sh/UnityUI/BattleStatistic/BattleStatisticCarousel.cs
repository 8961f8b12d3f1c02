/*
 * Carousel of battle statistic entries. Init sets up the base carousel the first time and, on
 * later calls, refreshes it with the new data while remembering the rect index. A coroutine
 * started in Start waits until Init has run, then turns off ShowAnimation on every entry in the
 * carousel's data list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.BattleStatistic
{
    public class BattleStatisticCarousel : BaseCarousel<BattleStatisticData, BattleStatisticCarouselItem>
    {
        private bool _inited;

        public void Init(IList<BattleStatisticData> data)
        {
            _inited = true;
            if (!IsInitializeComplete())
            {
                base.Init(data, null);
            }
            else
            {
                // Refreshing instead of re-initializing keeps the carousel's existing setup when
                // new data arrives.
                RefreshWithNewData(data, CarouselRefreshStrategy.RememberRectIndex);
            }
        }

        public void SetupClanWarLayout()
        {
            GetComponent<Image>().enabled = false;
            var vp = _scroll.viewport;
            
            Vector2 offset = Vector2.zero;
            // Zero offsets put the viewport's edges exactly on its anchors.
            _scroll.viewport.offsetMax = offset;
            vp.offsetMin = offset;
        }

        private void Start()
        {
            StartCoroutine(UpdateItems());
        }

        private IEnumerator UpdateItems()
        {
            // Polls each frame until Init sets the flag, so the data list exists before it is
            // read.
            yield return new WaitUntil(() => _inited);

            var items = Carousel.GetDataList();
            if (items != null)
            {
                foreach (var batteStatisticData in items)
                {
                    batteStatisticData.ShowAnimation = false;
                }
            }
        }
    }
}
