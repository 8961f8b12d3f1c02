/*
 * Shows an anchored "dust" icon over its room while the GemstonesRoom on the same object reports a
 * finished diffuse that can be collected. It polls every frame, creates the icon once when
 * collection becomes possible, and destroys it when that stops or the component is destroyed.
 */
using Sh.UnityUI;
using Sh.UnityUI.LocationObjectsElements;
using UnityEngine;

namespace Sh.Rooms.Gemstomes
{
    public class CompleteCraftPiecesDiffuse : MonoBehaviour
    {
        private RoomBase _room;
        private GemstonesRoom _gemstonesRoom;

        private AnchoredUiObjectWithComponent<RoomCompleteCraftGraphicsHolder> _display;

        private void Awake()
        {
            _room = GetComponent<RoomBase>();
            _gemstonesRoom = GetComponent<GemstonesRoom>();
        }

        private void Update()
        {
            // Without a GemstonesRoom component, the icon is never shown.
            bool show = _gemstonesRoom != null && _gemstonesRoom.CanCollectDust();
            if (!show)
            {
                if (_display != null)
                {
                    _display.Destroy();
                    _display = null;
                }
                return;
            }

            // The icon is created once and then kept, so later frames do nothing while collection
            // stays possible.
            if (_display == null)
            {
                _display = Main.Instance.GuiFactory.CreateAnchoredUiObject<RoomCompleteCraftGraphicsHolder>();
                _display.FitInRoom(Sh.UI.UIUtils.LocationUICanvas, _room);
                _display.GetComponent().SetIcon(Main.Instance.SpriteStorages.RoomProgressIcons.GetSprite("dust"));
            }
        }

        private void OnDestroy()
        {
            if (_display != null)
            {
                _display.Destroy();
                _display = null;
            }
        }
    }
}
