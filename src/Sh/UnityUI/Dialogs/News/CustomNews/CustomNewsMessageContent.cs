/*
 * Content views show one news item. The generic subclass casts the message to its own type, keeps
 * the claim action, and asks the subclass to redraw. Hide only deactivates the view's object.
 */
using System;
using Sh.News;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.News.CustomNews
{
    /// <summary>
    /// The view of one kind of custom news item, picked by the item's GetMessageType.
    /// </summary>
    public abstract class CustomNewsMessageContent : MonoBehaviour
    {
        public abstract void Show(INewsMessage message, Action<INewsMessage> claimRewardAction);

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }

    public abstract class CustomNewsMessageContent<T> : CustomNewsMessageContent where T : class, INewsMessage
    {
        protected T Message { get; private set; }

        protected Action<INewsMessage> ClaimRewardAction { get; private set; }

        public override void Show(INewsMessage message, Action<INewsMessage> claimRewardAction)
        {
            // With as, a message of another type leaves Message null instead of throwing, and
            // RefreshContent still runs.
            Message = message as T;
            ClaimRewardAction = claimRewardAction;
            RefreshContent();
        }

        protected abstract void RefreshContent();
    }
}
