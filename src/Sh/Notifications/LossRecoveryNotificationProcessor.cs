/*
 * Turns a loss-recovery notification into one recovery element for each part it carries
 * (resources, spells, portal spells, units' health) and shows them all in a dialog. On the OK
 * button it applies each element, confirms the notification and closes the dialog. Nothing is
 * given back before the button is pressed.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.UnityUI.Dialogs;

namespace Sh.Notifications
{
    /// <summary>
    /// Losses the server gives back (resources, spells, portal spells, units' health): they are
    /// shown in the recovery dialog, and its button gives them and confirms the notification.
    /// </summary>
    public class LossRecoveryNotificationProcessor : INotificationProcessor
    {
        public void Process(Notification notification)
        {
            var recovery = notification.GetExtension<LossRecoveryNotification>(LossRecoveryNotification.Ext);
            var elements = new List<ILossRecoveryElement>();
            if (recovery.HasResources)
            {
                elements.Add(new ResourcesRecoveryElement(new ResourcesCollection(recovery.Resources)));
            }
            if (!recovery.SpellsNullOrEmpty)
            {
                elements.Add(new SpellsRecoveryElement(recovery.SpellsList));
            }
            if (!recovery.PortalSpellsNullOrEmpty)
            {
                elements.Add(new PortalSpellRecoveryElement(recovery.PortalSpellsList));
            }
            if (!recovery.UnitsNullOrEmpty)
            {
                // Ids with no unit on the location are skipped, so the element may get fewer units
                // than the notification lists, or none at all.
                var units = recovery.UnitsList.Select(id => Game.Instance.Location.Units.GetUnitById(id)).Where(unit => unit != null).ToList();
                elements.Add(new UnitsHealthRecoveryElement(units));
            }

            // Copied into a local so the button callback confirms this notification's id.
            var notificationId = notification.Id;
            var dialog = Main.Instance.GuiManager.ShowDialog<LossRecoveryNotificationDialog>();
            dialog.SetTitle(Localization.Get("LID.LossRecovery.Title"));
            dialog.SetDescription(Localization.Get("LID.LossRecovery.Description"));
            foreach (var element in elements)
            {
                element.ShowInDialog(dialog);
            }
            // Elements are applied in the order they were added (resources, spells, portal spells,
            // units), and only then is the notification confirmed and the dialog closed.
            dialog.SetOkButton(Localization.Get("LID.Ok"), () =>
            {
                foreach (var element in elements)
                {
                    element.Apply();
                }
                Main.Instance.Session.Notifications.Apply(notificationId);
                dialog.Close();
            });
        }

        public void Dispose()
        {
        }
    }
}
