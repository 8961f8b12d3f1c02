/*
 * Builds the unit info tooltip's two buttons from the unit's state. Each button shows only when
 * its check passes, and each click hides the tooltip first. Deporting asks for confirmation; on Ok
 * it sends the deportation request, starts the unit's deportation walk and then calls the caller's
 * callback. HasAnyElements uses the same two checks, so a caller can skip the tooltip when neither
 * button would appear.
 */
using System;
using Sh.ServerInteraction;
using Sh.UI;
using Sh.Units;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// The unit info dialog's actions on a unit: send it away from the castle (after asking) and
    /// rename it.
    /// </summary>
    public class UnitInfoTooltip : BaseTooltip
    {
        [SerializeField] private Button _deportButton;
        [SerializeField] private Button _renameButton;

        public static bool HasAnyElements(Unit unit)
        {
            return CanDeport(unit) || CanRename(unit);
        }

        public void Init(Unit unit, Action onDeportation, Action onEditName)
        {
            _deportButton.gameObject.SetActive(CanDeport(unit));
            // Listeners are cleared before adding, so re-initialising the same tooltip for another
            // unit leaves no click bound to the previous unit or its callbacks.
            _deportButton.onClick.RemoveAllListeners();
            _deportButton.onClick.AddListener(() =>
            {
                Hide();
                GuiFactory.ShowQuestion(Localization.Get("LID.Attention"), Localization.Get("LID.Units.Deportation.Question"),
                    Localization.Get("LID.Ok"), Localization.Get("LID.Cancel"), () =>
                    {
                        // Deport runs before the caller's callback, so the callback sees the
                        // request already sent and the unit already told to move.
                        Deport(unit);
                        if (onDeportation != null)
                            onDeportation();
                    });
            });

            _renameButton.gameObject.SetActive(CanRename(unit));
            _renameButton.onClick.RemoveAllListeners();
            _renameButton.onClick.AddListener(() =>
            {
                Hide();
                if (onEditName != null)
                    onEditName();
            });
        }

        private static bool CanDeport(Unit unit)
        {
            // A queued unit, a child, or a unit already in deportation movement gets no deport
            // button, so the request can't be sent twice for a unit that is walking out.
            return !unit.InQueue && !unit.IsChild() &&
                   unit.GetMovement().GetMovementType() != UnitMovementStrategy.Type.DEPORTATION;
        }

        private static bool CanRename(Unit unit)
        {
            return !unit.InQueue;
        }

        /// <summary>
        /// The unit leaves its work and walks out of the castle.
        /// </summary>
        private static void Deport(Unit unit)
        {
            // The request is only sent, with no reply awaited; the unit's movement changes right
            // after, whatever the server answers.
            ServerConnector.Instance.Send(new ExtendedGameRequest<DeportationUnitRequest>(BaseRequest.Types.Type.DEPORTATION_UNIT,
                DeportationUnitRequest.Cmd, new DeportationUnitRequest(unit.Id)));
            unit.GetMovement().Move(UnitMovementStrategy.Type.DEPORTATION);
        }
    }
}
