/*
 * Dialog that takes custom bottom content and hides either immediately or not.
 */
using UnityEngine;

namespace Sh.UnityUI
{
    public interface IDialogWithBottomContent
    {
        void SetCustomContent(Transform content);
        void Hide(bool immediate);
    }
}
