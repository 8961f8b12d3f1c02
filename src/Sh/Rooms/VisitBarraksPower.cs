/*
 * On start, places a visit panel above the room, but only when IsNotOurNormalLocation is true.
 */
using Sh.UnityUI;
using Sh.UnityUI.LocationObjectsElements;
using UnityEngine;

namespace Sh.Rooms
{
    /// <summary>
    /// Add to root object of barraks or warehouse for showing visit block
    /// </summary>
    public class VisitBarraksPower : MonoBehaviour
    {
        private void Start()
        {
            // The check is inverted compared with TrophyRoom: here the panel appears only when the
            // location is not the player's own normal one.
            if (!Game.IsNotOurNormalLocation())
            {
                return;
            }

            RoomBase roomBase = GetComponent<RoomBase>();

            AnchoredUiObjectWithComponent<VisitBarraksPowerUiObject> display = Main.Instance.GuiFactory.CreateAnchoredUiObject<VisitBarraksPowerUiObject>();
            AnchoredUiObject anchor = display.GetAnchoredUiObject();

            // The anchor is centred horizontally on the room, 3.4 units up, with a -0.2 offset on
            // z.
            anchor.Init(
                roomBase.transform,
                new Vector3(roomBase.GetWidthInMeters() / 2.0f, 3.4f, -0.2f)
            );

            anchor.SetVisibleContent(display.GetComponent(), -15.0f, Vector2.zero, Vector2.zero);

            display.GetComponent().Init(roomBase);
        }
    }
}
