/*
 * Base for the pages of the rating dialog. Each page carries a serialized page type that the
 * dialog matches against, and it shows or hides itself by switching its own GameObject's active
 * flag.
 */
using UnityEngine;

namespace Sh.UnityUI
{
public abstract class AbstractRatingPage : MonoBehaviour {
    [SerializeField]
    private RatingAndFriendsDialog.PageType _pageType;
    public RatingAndFriendsDialog.PageType PageType { get { return this._pageType; } }
    public void Hide() {
        this.gameObject.SetActive(false);
    }
    public void Show() {
        this.gameObject.SetActive(true);
    }
    public bool IsVisible() {
        return this.gameObject.activeSelf;
    }
}
}
