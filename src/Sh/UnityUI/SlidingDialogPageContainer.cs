/*
 * Hosts one page at a time, created from a prefab list by page type, and swaps pages through an
 * Animator bool. ShowPage stores the swap as a pending action. When moving between two different
 * valid groups without the immediate flag, it sets Hidden and waits for OnPageHidden to run the
 * swap and clear Hidden. In every other case the swap runs at once. The pending action is cleared
 * after use and StopHidingPage drops it. SetPageImmediately destroys the old page, creates the new
 * one, runs the caller's setup and syncs the caption and buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class SlidingDialogPageContainer : MonoBehaviour
    {
        /// <summary>
        /// Animator bool: true plays the hide animation, and false brings the page back.
        /// </summary>
        private const string HiddenAnimationParameter = "Hidden";

        [SerializeField]
        private Animator _pageAnimator;

        [SerializeField]
        private RectTransform _pagesParent;

        [SerializeField]
        private Text _captionText;

        [SerializeField]
        private GameObject _infoButton;

        [SerializeField]
        private GameObject _backButton;

        [SerializeField]
        private List<SlidingDialogPage> _pagesPrefabs;

        /// <summary>
        /// Pending page swap. Each ShowPage call replaces it, so only the latest request is carried
        /// out.
        /// </summary>
        private Action _onHideAction;

        private CurrentPageWithGroup _currentPage;

        /// <summary>
        /// Holds the target group from the moment a transition starts, so NextOrCurrentPageGroup
        /// reports it before the page actually changes. It is reset to the current group after a
        /// swap or on StopHidingPage.
        /// </summary>
        private SlidingDialogPageGroup _nextPageGroup;

        public SlidingDialogPageGroup CurrentPageGroup
        {
            get { return _currentPage == null ? SlidingDialogPageGroup.Invalid : _currentPage.Group; }
        }

        public SlidingDialogPageGroup NextOrCurrentPageGroup
        {
            get { return _nextPageGroup; }
        }

        public SlidingDialogPage CurrentPage
        {
            get { return _currentPage == null ? null : _currentPage.Page; }
        }

        /// <summary>
        /// Runs the pending swap, then clears Hidden so the new page animates back in. The
        /// coroutine checks the flag again one frame later.
        /// </summary>
        public void OnPageHidden()
        {
            PerformOnHideAction();
            SetHiddenState(false);
            StartCoroutine(FixSameFrameSetBoolCoroutine());
        }

        private IEnumerator FixSameFrameSetBoolCoroutine()
        {
            // Waits one frame so the Animator has processed the bool set in OnPageHidden before it
            // is read back.
            yield return null;

            // IF And WHEN calling "SetPageImmediately" from "OnPageHidden" fails to reset animation - try resetting it again
            if (_pageAnimator.GetBool(HiddenAnimationParameter))
            {
                Sh.Utils.Log.Logger.Warning("SlidingDialogPageContainer.FixSameFrameSetBoolCoroutine apply");
                PerformOnHideAction();
                SetHiddenState(false);
            }
        }

        private void SetHiddenState(bool value)
        {
            _pageAnimator.SetBool(HiddenAnimationParameter, value);
        }

        private void PerformOnHideAction()
        {
            if (_onHideAction != null)
            {
                _onHideAction();
            }

            // Prevent second execution
            _onHideAction = null;
        }

        public void ShowPage<TPageType>(SlidingDialogPageGroup group, Action<TPageType> onPageCreatedAction, bool immediately)
                where TPageType : SlidingDialogPage
        {
            TPageType prefab = GetPagePrefab<TPageType>();
            // A missing prefab is logged and nothing changes, so any previous pending swap stays
            // in place.
            if (prefab == null)
            {
                Sh.Utils.Log.Logger.Error("SlidingDialogPageContainer.ShowPage no prefab for type " + typeof(TPageType).Name);
                return;
            }

            ShowPage(prefab, group, onPageCreatedAction, immediately);
        }

        private void ShowPage<TPageType>(TPageType prefab,
                                         SlidingDialogPageGroup group,
                                         Action<TPageType> onPageCreatedAction,
                                         bool immediately)
                where TPageType : SlidingDialogPage
        {
            _onHideAction = () =>
            {
                SetPageImmediately(prefab, group, onPageCreatedAction);
            };

            // Examples: with no page shown (group Invalid), the page is created at once. Going
            // from group A to group B with immediately false plays the hide animation first. Going
            // from A to A swaps without animation.
            bool applyTransition = immediately == false &&
                                   CurrentPageGroup != group &&
                                   CurrentPageGroup != SlidingDialogPageGroup.Invalid;

            if (applyTransition)
            {
                _nextPageGroup = group;
                SetHiddenState(true);
            }
            else
            {
                SetHiddenState(false);
                PerformOnHideAction();
            }
        }

        private void SetPageImmediately<TPageType>(TPageType prefab, SlidingDialogPageGroup group, Action<TPageType> onPageCreatedAction)
                where TPageType : SlidingDialogPage
        {
            // The first call creates the holder, and later calls destroy the old page object and
            // reuse the holder.
            if (_currentPage != null)
            {
                Destroy(_currentPage.Page.gameObject);
            }
            else
            {
                _currentPage = new SlidingDialogPageContainer.CurrentPageWithGroup();
            }

            TPageType page = CreatePageFromPrefab(prefab);
            _currentPage.Page = page;
            _currentPage.Group = group;

            if (onPageCreatedAction != null)
            {
                // Setup exceptions are reported and swallowed, so the caption and buttons are
                // still set for the new page.
                try
                {
                    onPageCreatedAction(page);
                }
                catch (Exception e)
                {
                    ErrorHandler.SilentReportException("SlidingDialogPageContainer.SetPageImmediately exception", e);
                }
            }

            string caption = _currentPage.Page.GetCaption();
            // A null caption hides the caption text entirely.
            if (caption != null)
            {
                _captionText.gameObject.SetActive(true);
                _captionText.text = caption;
            }
            else
            {
                _captionText.gameObject.SetActive(false);
            }

            _nextPageGroup = group;

            // Both buttons are optional in the inspector, so each is checked for null before use.
            if (_infoButton != null)
            {
                _infoButton.SetActive(_currentPage.Page.HasInfoButton());
            }
            if (_backButton != null)
            {
                _backButton.SetActive(_currentPage.Page.HasBackButton());
            }
        }

        private TPageType CreatePageFromPrefab<TPageType>(TPageType prefab)
                where TPageType : SlidingDialogPage
        {
            // Instantiated under _pagesParent with worldPositionStays false, then stretched to
            // fill the parent when it has a RectTransform.
            TPageType page = Instantiate(prefab, _pagesParent, false);
            RectTransform pageRect = page.GetComponent<RectTransform>();
            if (pageRect != null)
            {
                pageRect.SetAnchorsToFullRect();
            }
            return page;
        }

        private TPageType GetPagePrefab<TPageType>()
                where TPageType : SlidingDialogPage
        {
            // Returns the first prefab in list order that is a TPageType, so asking for a base
            // type returns the first matching derived prefab.
            return _pagesPrefabs.OfType<TPageType>().FirstOrDefault();
        }

        /// <summary>
        /// Cancels a transition that is in progress: shows the page again, restores the next group
        /// to the current one and drops the pending swap.
        /// </summary>
        public void StopHidingPage()
        {
            _pageAnimator.SetBool(HiddenAnimationParameter, false);
            _nextPageGroup = _currentPage == null ? SlidingDialogPageGroup.Invalid : _currentPage.Group;
            _onHideAction = null;
        }

        public void OnInfoClick()
        {
            // Requires a page to be shown, since _currentPage is dereferenced without a check.
            _currentPage.Page.HandleInfoButton(_infoButton);
        }

        public void OnBackClick()
        {
            _currentPage.Page.HandleBackButton();
        }

        private class CurrentPageWithGroup
        {
            public SlidingDialogPage Page;
            public SlidingDialogPageGroup Group;
        }
    }
}
