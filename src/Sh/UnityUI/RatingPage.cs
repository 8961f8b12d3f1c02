/*
 * Shared base for pages that request a top list with a global or local toggle. ProcessRating
 * stores the toggle, colors the two buttons, hides the empty label, shows the waiting state and
 * calls the subclass's MakeRequest. Subclasses subscribe to their reply events on Start,
 * unsubscribe on OnDestroy, and hide the waiting state once a matching reply arrives.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
public abstract class RatingPage : AbstractRatingPage {
    public enum RatingTopToggleType {
        Global,
        Local
    }

    [SerializeField]
    protected Palette.Button _activeColor;
    [SerializeField]
    protected Palette.Button _inactiveColor;

    [SerializeField]
    private Button _globalRatingButton;
    [SerializeField]
    private Button _localRatingButton;
    [SerializeField]
    private Text _ratingEmptyLabel;

    [SerializeField]
    private Text _waitingForResponseLabel;

    /// <summary>
    /// This defaults to Global, the first enum member, so Start requests the global list unless the
    /// field was set earlier.
    /// </summary>
    protected RatingTopToggleType _toggleType;

    public RatingTopToggleType ToggleType { get { return _toggleType; } }

    /// <summary>
    /// The first request goes out before the page subscribes to replies.
    /// </summary>
    protected virtual void Start()
    {
       ProcessRating(_toggleType);
       SubscribeToResponseEvent();
    }

    protected abstract void SubscribeToResponseEvent();

	protected void OnDestroy()
	{
        UnsubscribeFromResponseEvent();
	}

    protected abstract void UnsubscribeFromResponseEvent();

    public void ProcessRating(RatingTopToggleType toggleType)
    {
        _toggleType = toggleType;

        _globalRatingButton.image.color = Palette.GetColor(_toggleType == RatingTopToggleType.Global ? _activeColor : _inactiveColor);
        _localRatingButton.image.color = Palette.GetColor(_toggleType == RatingTopToggleType.Local ? _activeColor : _inactiveColor);
        
        SetRatingEmptyVisibility(visibility: false);
        SetWaitingForResponseVisibility(visibility: true);

        MakeRequest();
    }

    public void OnClickGlobalTopRating()
    {
        // A click on the toggle that is already active sends no new request.
        if (_toggleType == RatingTopToggleType.Global)
            return;

        ProcessRating(RatingTopToggleType.Global);
    }

    public void OnClickLocalTopRating()
    {
        if (_toggleType == RatingTopToggleType.Local)
            return;


        ProcessRating(RatingTopToggleType.Local);
    }

    protected abstract void MakeRequest();

    /// <summary>
    /// This is virtual so that subclasses can also empty their lists and pinned rows while waiting.
    /// </summary>
    protected virtual void SetWaitingForResponseVisibility(bool visibility)
    {
        _waitingForResponseLabel.gameObject.SetActive(visibility);
    }

    protected void SetRatingEmptyVisibility(bool visibility)
    {
        _ratingEmptyLabel.gameObject.SetActive(visibility);
    }
}
}
