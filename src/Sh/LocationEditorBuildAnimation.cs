/*
 * Places a construction effect, chosen by room size, as a child of the room and centres it across
 * the room's width.
 */
using System;
using Sh.Rooms;
using UnityEngine;

namespace Sh
{
    public class LocationEditorBuildAnimation : MonoBehaviour
    {
        readonly GameObject _smoke;

        private void Awake()
        {
            var roomModel = GetComponent<RoomBase>().Room;
            // Integer division picks construction1 to construction3: CellSize 3 with StackSize 2
            // gives 2, while CellSize 2 gives 0, which is raised to 1.
            var roomEffect = Instantiate(Resources.Load<GameObject>("Prefabs/Effects/Construction/construction" +
                Math.Max(1, Math.Min(3, roomModel.CellSize / 3 * roomModel.StackSize))));
            roomEffect.transform.SetParent(gameObject.transform, false);
            roomEffect.transform.localPosition = new Vector3(
                roomModel.StackSize * roomModel.CellSize * GameSettings.CellWidth / 2f,
                0.2f, 0.5f);
        }

        private void OnDestroy()
        {
            if (_smoke != null)
            {
                Destroy(_smoke);
            }
        }
    }
}
