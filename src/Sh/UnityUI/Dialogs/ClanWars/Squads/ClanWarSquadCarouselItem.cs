/*
 * A carousel cell for one squad slot that switches between content views by item type. Each type's
 * content is instantiated once from a matching prefab and cached, and only the one matching the
 * current info stays active. The info's OnShowReplaceContent event drives an optional replace
 * overlay, parented under the active content. Init subscribes to that event and Clear
 * unsubscribes, so the two must be paired whenever the cell is bound to other data, or the old
 * info keeps calling this cell.
 */
using System.Linq;

using Sh.UnityUI.Dialogs.Components.Scrolls;

using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars.Squads
{
    public class ClanWarSquadCarouselItem : CarouselItem<IClanWarSquadCarouselItemInfo>, ScrollHelper.IItem<IClanWarSquadCarouselItemInfo>
    {
        [SerializeField] RectTransform _contentHolder;
        [SerializeField] System.Collections.Generic.List<ClanWarSquadCarouselItemContent> _contentPrefabs;
        [SerializeField] Components.ClanWarSquadReplaceContent _replaceContentPrafab;

        public override IClanWarSquadCarouselItemInfo Data { get; protected set; }

        readonly System.Collections.Generic.Dictionary<ClanWarSquadsCarousel.ClanWarSquadCarouselItemType, ClanWarSquadCarouselItemContent> _contentCache = new System.Collections.Generic.Dictionary<ClanWarSquadsCarousel.ClanWarSquadCarouselItemType, ClanWarSquadCarouselItemContent>();

        ClanWarSquadCarouselItemContent _currentContent;
        Components.ClanWarSquadReplaceContent _replaceContent;

        /// <summary>
        /// Empty slots are 220 units tall, and filled or editable ones are 356. The size comes from
        /// the data alone, so a row can be measured before any content exists.
        /// </summary>
        public float GetSize(IClanWarSquadCarouselItemInfo data)
        {
            return data.GetItemType() == ClanWarSquadsCarousel.ClanWarSquadCarouselItemType.Empty
                ? 220
                : 356;
        }

        ClanWarSquadCarouselItemContent GetOrCreateContent(ClanWarSquadsCarousel.ClanWarSquadCarouselItemType type)
        {
            if (_contentCache.ContainsKey(type))
            {
                return _contentCache[type];
            }

            // First throws if no prefab in _contentPrefabs reports this type, so the list needs
            // one prefab for each item type that can occur.
            var prefab = _contentPrefabs.First(element => element.GetItemType() == type);
            ClanWarSquadCarouselItemContent content = Instantiate(prefab, _contentHolder, false);

            _contentCache.Add(type, content);

            return content;
        }

        public override void Init(IClanWarSquadCarouselItemInfo data)
        {
            Data = data;
            Data.OnShowReplaceContent += ShowReplaceContent;

            if (_currentContent == null)
            {
                _currentContent = GetOrCreateContent(Data.GetItemType());
                _currentContent.gameObject.SetActive(true);
            }

            // When the cell is reused for a different type, the old content is hidden and the
            // replace overlay is destroyed, because the overlay is parented under the old content
            // and would stay attached to it.
            if (_currentContent.GetItemType() != data.GetItemType())
            {
                _currentContent.gameObject.SetActive(false);
                _currentContent = GetOrCreateContent(Data.GetItemType());
                _currentContent.gameObject.SetActive(true);

                if (_replaceContent != null)
                {
                    // The overlay is detached before Destroy, because Destroy only takes effect at
                    // frame end and the object would stay in the hierarchy until then.
                    _replaceContent.transform.SetParent(null);
                    Destroy(_replaceContent.gameObject);
                    _replaceContent = null;
                }

            }

            _currentContent.Refresh(Data);
            gameObject.name = Data.GetGameObjectName();
            // Syncs the overlay to the new info's flag, hiding it when the info doesn't request
            // replace content.
            ShowReplaceContent();
        }

        public override void Clear()
        {
            Data.OnShowReplaceContent -= ShowReplaceContent;
        }

        public void ShowReplaceContent()
        {
            if (Data.ShowReplaceContent)
            {
                if (_currentContent == null)
                {
                    return;
                }

                if (_replaceContent == null)
                {
                    _replaceContent = Instantiate(_replaceContentPrafab);
                    _replaceContent.transform.SetParent(_currentContent.transform, false);
                }

                _replaceContent.Init(Data);
                _replaceContent.gameObject.SetActive(true);
                _currentContent.SetReplaceContentVisible(true);
            }
            else
            {
                HideReplaceContent();
            }
        }

        public void HideReplaceContent()
        {
            if (_replaceContent != null)
            {
                _replaceContent.gameObject.SetActive(false);
                _currentContent.SetReplaceContentVisible(false);
            }
        }
    }
}
