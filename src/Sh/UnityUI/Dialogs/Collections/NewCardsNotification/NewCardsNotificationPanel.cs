/*
 * An empty MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Collections.NewCardsNotification
{
    public class NewCardsNotificationPanel : MonoBehaviour { }
}
