/*
 * Places decoration on a room's left and right edges and registers it with the location's
 * RoomPartsBatcher. UpdateFurniture asks the location graph for neighbours: a side with a
 * neighbour gets a doorway light, and a side without one gets a door stub. Parts are created,
 * moved or destroyed to match. The first call also subscribes to the room's RoomGraphicLoader, so
 * that once the graphics load, the light and glow meshes inside the room switch to the shared
 * light material and join the batcher. When the room has moved since the last update, every part
 * is re-added to the batcher, and Cleanup takes all parts back out.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Rooms
{
    /// <summary>
    /// RoomFurniture class lays out decorator objects
    /// on left and right sides of room. For now:
    /// - Doorway light
    /// - Doorway stubs
    /// </summary>
    public class RoomFurniture
    {
        private readonly RoomBase _room;
        private GameObject _leftDoorStub;
        private GameObject _rightDoorStub;
        private GameObject _leftLight;
        private GameObject _rightLight;

        /// <summary>
        /// Set by the first UpdateFurniture after it subscribes to loadedEvent. UpdateInnerLights
        /// unsubscribes and clears it, so a later UpdateFurniture subscribes again.
        /// </summary>
        private bool _updated;
        /// <summary>
        /// Recorded in Start and after each batch refresh. A differing room position makes
        /// UpdateFurniture call UpdateBatch.
        /// </summary>
        private Vector3 _lastUpdatePosition;

        /// <summary>
        /// Both prefabs are loaded from Resources on first use and shared by every RoomFurniture
        /// instance.
        /// </summary>
        private static GameObject _lightPrefab;
        private static GameObject _doorStub;

        /// <summary>
        /// The room's own light meshes, kept so they can be re-batched after a move and removed in
        /// Cleanup.
        /// </summary>
        private readonly List<GameObject> _innerLights = new List<GameObject>();
        
        private readonly RoomPartsBatcher _batcher;

        public RoomFurniture(RoomBase room)
        {
            _room = room;

            // Game.Instance.Location must already exist when the room component is constructed,
            // because the batcher is read here.
            _batcher = Game.Instance.Location.Batcher;
        }

        public void Start()
        {
            _lastUpdatePosition = _room.transform.position;
        }

        private static GameObject InstantiateLight()
        {
            if (_lightPrefab == null)
            {
                _lightPrefab = Resources.Load<GameObject>(
                        "Prefabs/Props/Light/Light");
            }

            return Object.Instantiate(_lightPrefab);
        }

        private static GameObject InstantiateDoorStub()
        {
            if (_doorStub == null)
            {
                _doorStub = Resources.Load<GameObject>(
                    "Prefabs/Props/Door/Door");
            }

            return Object.Instantiate(_doorStub);
        }

        public void UpdateFurniture()
        {
            // The result depends on the neighbours the location graph reports at the moment of the
            // call.
            var leftDoorVisible = Game.Instance.Location.Rooms.LocationGraph.HasRoomLeftOf(_room);
            var rightDoorVisible = Game.Instance.Location.Rooms.LocationGraph.HasRoomRightOf(_room);
            UpdateDoorwayLight(leftDoorVisible, rightDoorVisible);
            // Stubs take the inverted flags: a side with no neighbour is closed by a stub, and a
            // side with a neighbour shows a light instead.
            UpdateDoorStubs(!leftDoorVisible, !rightDoorVisible);

            if (_lastUpdatePosition != _room.transform.position)
            {
                UpdateBatch();
                _lastUpdatePosition = _room.transform.position;
            }

            if (!_updated)
            {
                // Subscribes only on the first call, or again after UpdateInnerLights has cleared
                // the flag.
                _room.GetComponent<RoomGraphicLoader>().loadedEvent += UpdateInnerLights;
            }

            _updated = true;
        }

        private void UpdateDoorwayLight(bool leftDoorVisible, bool rightDoorVisible)
        {
            // Width is CellSize * StackSize * CellWidth, so it grows when rooms stack.
            var roomWidth = _room.GetWidthInMeters();

            if (_leftLight == null && leftDoorVisible)
            {
                _leftLight = InstantiateLight();
                _leftLight.name = _room.name + "_" + _room.Id + "_LeftDoorlight";
                // Because SetParent is called with worldPositionStays false, this position is kept
                // as the local offset: x 0 at the left edge, lifted 0.01 on y.
                _leftLight.transform.localPosition = new Vector3(0, 0.01f, 0);
                _leftLight.transform.localScale = new Vector3(1, 1, 1);
                _leftLight.transform.SetParent(_room.transform, false);
                _leftLight.GetComponent<MeshRenderer>().sharedMaterial = RoomPartsBatcher.SharedLightMaterial;
                // Rooms narrower than 3 m get a horizontal scale of 0.6. Example: a 2.4 m room
                // gives x scale 0.6, and -0.6 for the mirrored right light.
                if (roomWidth < 3f)
                {
                    _leftLight.transform.localScale = new Vector3(0.6f, 1, 1);
                }
                // While the shared material has no texture yet, WaitForLightTexture is attached to
                // the light.
                if (RoomPartsBatcher.SharedLightMaterial.mainTexture == null)
                {
                    _leftLight.AddComponent<RoomPartsBatcher.WaitForLightTexture>();
                }
                _batcher.Add(_leftLight, false);
            }
            else if (_leftLight != null && !leftDoorVisible) 
            {
                _batcher.Remove(_leftLight);
                Object.Destroy(_leftLight);
                _leftLight = null;
            }

            if (_rightLight == null && rightDoorVisible)
            {
                _rightLight = InstantiateLight();
                _rightLight.name = _room.name + "_" + _room.Id + "_RightDoorlight";
                // An x scale of -1 mirrors the prefab horizontally for the right edge.
                _rightLight.transform.localScale = new Vector3(-1, 1, 1);
                _rightLight.transform.SetParent(_room.transform, false);
                _rightLight.transform.localPosition = new Vector3(roomWidth, 0.01f, 0);
                _rightLight.GetComponent<MeshRenderer>().sharedMaterial = RoomPartsBatcher.SharedLightMaterial;
                if (roomWidth < 3f)
                {
                    _rightLight.transform.localScale = new Vector3(-0.6f, 1, 1);
                }
                if (RoomPartsBatcher.SharedLightMaterial.mainTexture == null)
                {
                    _rightLight.AddComponent<RoomPartsBatcher.WaitForLightTexture>();
                }
                _batcher.Add(_rightLight, false);
            }
            else if (_rightLight != null)
            {
                if (!rightDoorVisible)
                {
                    _batcher.Remove(_rightLight);
                    Object.Destroy(_rightLight);
                    _rightLight = null;
                }
                else if (_rightLight.transform.localPosition.x != roomWidth)
                {
                    _rightLight.transform.localPosition = new Vector3(roomWidth, 0.01f, 0);
                    _batcher.Add(_rightLight, false);
                }
            }
        }

        /// <summary>
        /// Each parameter is true where a stub should exist, that is, where that side has no
        /// neighbour.
        /// </summary>
        private void UpdateDoorStubs(bool leftDoorVisible, bool rightDoorVisible)
        {
            if (_leftDoorStub == null && leftDoorVisible)
            {
                _leftDoorStub = InstantiateDoorStub();
                _leftDoorStub.name = _room.name + "_" + _room.Id + "_DoorStubLeft";
                _leftDoorStub.transform.localScale = new Vector3(1, 1, 1);
                // No localPosition is set for the left stub, so it keeps the prefab's own position
                // as its local offset.
                _leftDoorStub.transform.SetParent(_room.transform, false);
                _leftDoorStub.GetComponent<MeshRenderer>().sharedMaterial = RoomPartsBatcher.SharedDoorMaterial;
                _batcher.Add(_leftDoorStub, false);
            }
            else if (_leftDoorStub != null && !leftDoorVisible)
            {
                _batcher.Remove(_leftDoorStub);
                Object.Destroy(_leftDoorStub);
                _leftDoorStub = null;
            }

            if (_rightDoorStub == null && rightDoorVisible)
            {
                _rightDoorStub = InstantiateDoorStub();
                _rightDoorStub.name = _room.name + "_" + _room.Id + "_DoorStubRight";
                _rightDoorStub.transform.localScale = new Vector3(-1, 1, 1);
                _rightDoorStub.transform.SetParent(_room.transform, false);
                _rightDoorStub.transform.localPosition = new Vector3(_room.GetWidthInMeters(), 0, 0);
                _rightDoorStub.GetComponent<MeshRenderer>().sharedMaterial = RoomPartsBatcher.SharedDoorMaterial;
                _batcher.Add(_rightDoorStub, false);
            }
            else if (_rightDoorStub != null)
            {
                if (!rightDoorVisible)
                {
                    _batcher.Remove(_rightDoorStub);
                    Object.Destroy(_rightDoorStub);
                    _rightDoorStub = null;
                }
                else if (
                    _rightDoorStub.transform.localPosition.x != _room.GetWidthInMeters()
                )
                {
                    _rightDoorStub.transform.localPosition = new Vector3(_room.GetWidthInMeters(), 0, 0);
                    _batcher.Add(_rightDoorStub, false);
                }
            }
        }

        private void UpdateInnerLights(RoomGraphicLoader loader)
        {
            // Unsubscribes first, so each subscription leads to exactly one scan.
            _room.GetComponent<RoomGraphicLoader>().loadedEvent -= UpdateInnerLights;

            // Includes inactive children. Names containing "selected" or "doorlight" are skipped;
            // the latter covers the doorway lights this class names "_LeftDoorlight" and
            // "_RightDoorlight".
            foreach (var renderer in _room.GetComponentsInChildren<MeshRenderer>(true))
            {
                var name = renderer.name.ToLower();
                if (name.Contains("light") || name.Contains("glow"))
                {
                    if (name.Contains("selected") || name.Contains("doorlight"))
                    {
                        continue;
                    }
                    renderer.name = _room.name + "_" + _room.Id + "_" + renderer.name;
                    renderer.sharedMaterial = RoomPartsBatcher.SharedLightMaterial;
                    _innerLights.Add(renderer.gameObject);
                    _batcher.Add(renderer.gameObject, true);
                }
            }

            // Lets the next UpdateFurniture subscribe again for a later graphics load.
            _updated = false;
        }

        /// <summary>
        /// Re-adds every existing part after the room moved. Inner lights are passed with true and
        /// door parts with false, as everywhere else in this class.
        /// </summary>
        private void UpdateBatch()
        {
            if (_leftDoorStub != null)
            {
                _batcher.Add(_leftDoorStub, false);
            }
            if (_rightDoorStub != null)
            {
                _batcher.Add(_rightDoorStub, false);
            }
            if (_leftLight != null)
            {
                _batcher.Add(_leftLight, false);
            }
            if (_rightLight != null)
            {
                _batcher.Add(_rightLight, false);
            }
            // Entries for destroyed Unity objects compare equal to null and are skipped.
            foreach (var go in _innerLights)
            {
                if (go != null)
                {
                    _batcher.Add(go, true);
                }
            }
        }

        /// <summary>
        /// Called from RoomBase.OnDisable. Door stubs and doorway lights are removed from the
        /// batcher and destroyed, while inner lights, which are the room's own child meshes, are
        /// only removed from the batcher.
        /// </summary>
        public void Cleanup()
        {
            if (_leftDoorStub != null)
            {
                _batcher.Remove(_leftDoorStub);
                Object.Destroy(_leftDoorStub);
            }
            if (_rightDoorStub != null)
            {
                _batcher.Remove(_rightDoorStub);
                Object.Destroy(_rightDoorStub);
            }
            if (_leftLight != null)
            {
                _batcher.Remove(_leftLight);
                Object.Destroy(_leftLight);
            }
            if (_rightLight != null)
            {
                _batcher.Remove(_rightLight);
                Object.Destroy(_rightLight);
            }
            foreach (var go in _innerLights)
            {
                if (go != null)
                {
                    _batcher.Remove(go);
                }
            }
        }
    }
}
