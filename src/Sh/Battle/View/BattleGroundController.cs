/*
 * Scrolls an endless battle background made of two main ground parts, optional back parts and an
 * optional sky. On its first call Init wraps the child parts in BattleGroundMover components,
 * cloning a layer's second part from its first when it is absent, then lays the parts out 40 units
 * apart. SetZoneNum recycles parts once the zone leaves the covered range: the part nearest the
 * new zone is kept and another is moved beyond it. LateUpdate places back parts with half the
 * camera's movement and the sky with all of it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sh.Battle.View {
    public class BattleGroundController : MonoBehaviour {
        /// <summary>
        /// The list holds every part of the layer; the LinkedList keeps the two in play ordered
        /// left to right, with First as the leftmost.
        /// </summary>
        private readonly List<BattleGroundMover> _mainParts = new List<BattleGroundMover>();
        private readonly LinkedList<BattleGroundMover> _currentMainParts = new LinkedList<BattleGroundMover>();

        private readonly List<BattleGroundMover> _backParts = new List<BattleGroundMover>();
        private readonly LinkedList<BattleGroundMover> _currentBackParts = new LinkedList<BattleGroundMover>();

        private BattleGroundMover _sky;

        /// <summary>
        /// Inclusive range of zones the main layer covers; each main part spans two zones, so two
        /// parts start at 0 to 2.
        /// </summary>
        private int _minMainZoneCovered;
        private int _maxMainZoneCovered;

        /// <summary>
        /// Back parts span four zones each, so two back parts start at 0 to 4.
        /// </summary>
        private int _minBackZoneCovered;
        private int _maxBackZoneCovered;

        private const float _partLength = 40;

        private Vector3 _startCamPos;
        private bool _inited;

        private bool _shiftBattleground;

        public void Init(bool shiftBattleground) {
            _shiftBattleground = shiftBattleground;
            _startCamPos = Camera.main.transform.position;

            // Movers are created only on the first call; later calls just lay the parts out again.
            if (!_inited) {
                Transform part = transform.Find("MainPart_01");
                if (part != null) {
                    var mainPart = part.gameObject.AddComponent<BattleGroundMover>();
                    _mainParts.Add(mainPart);
                }
                else {
                    // Without "MainPart_01" Init stops before setting _inited, so SetZoneNum and
                    // LateUpdate do nothing.
                    return;
                }

                part = transform.Find("MainPart_02");
                if (part != null) {
                    var mainPart = part.gameObject.AddComponent<BattleGroundMover>();
                    _mainParts.Add(mainPart);
                }
                else {
                    part = _mainParts[0].transform;
                    // Instantiate copies the BattleGroundMover already added to part 01, so the
                    // clone needs no AddComponent; its lightmap data is copied from the original.
                    var copy = Instantiate(part, part.transform.parent);
                    GraphicUtils.CopyLightmapProperties(part.gameObject, copy.gameObject);
                    var mainPart = copy.gameObject.GetComponent<BattleGroundMover>();
                    _mainParts.Add(mainPart);
                }

                part = transform.Find("BackPart_01");
                if (part != null) {
                    var backPart = part.gameObject.AddComponent<BattleGroundMover>();
                    // Factor 0.5 makes back parts follow half the camera movement, giving
                    // parallax.
                    backPart.SetMoveFactor(.5f);
                    _backParts.Add(backPart);
                }

                part = transform.Find("BackPart_02");
                if (part != null) {
                    var backPart = part.gameObject.AddComponent<BattleGroundMover>();
                    backPart.SetMoveFactor(.5f);
                    _backParts.Add(backPart);
                }
                else if (_backParts.Count > 0) {
                    var o = _backParts[0];
                    var backPart = Instantiate(o, o.transform.parent);
                    GraphicUtils.CopyLightmapProperties(o.gameObject, backPart.gameObject);
                    backPart.SetMoveFactor(.5f);
                    _backParts.Add(backPart);
                }


                part = transform.Find("Sky");
                if (part != null) {
                    _sky = part.gameObject.AddComponent<BattleGroundMover>();
                    _sky.SetMoveFactor(1);
                }
            }

            _currentMainParts.Clear();
            _minMainZoneCovered = 0;
            for (var i = 0; i < _mainParts.Count; i++) {
                var mainPart = _mainParts[i];
                mainPart.SetPartNum(i);
                mainPart.transform.localPosition = new Vector3(i * _partLength + GetBgShift(), 0, 0);
                _currentMainParts.AddLast(mainPart);
                // After the loop the max is 2 × the last index, that is 2 with two parts.
                _maxMainZoneCovered = 2 * i;
            }

            _currentBackParts.Clear();
            _minBackZoneCovered = 0;
            for (var i = 0; i < _backParts.Count; i++) {
                var backPart = _backParts[i];
                backPart.SetPartNum(i);
                backPart.transform.localPosition = new Vector3(i * _partLength + GetBgShift(), 0, 0);
                _currentBackParts.AddLast(backPart);
                _maxBackZoneCovered = 4 * i;
            }

            _inited = true;
        }

        public void SetZoneNum(int zoneNum) {
            if (!_inited || _mainParts.Count == 0) {
                return;
            }

            SetMainPart(zoneNum);
            SetBackPart(zoneNum);
            UpdatePartsPositions();
        }

        private void SetBackPart(int zoneNum) {
            if (_currentBackParts.Count == 0 || zoneNum >= _minBackZoneCovered && zoneNum <= _maxBackZoneCovered) {
                return;
            }

            var isZoneNumLess = zoneNum < _minBackZoneCovered;

            var backPartsToSwitch = new List<BattleGroundMover>();
            // The part nearest the new zone stays; every other part is hidden and becomes a
            // candidate for reuse.
            var partToSkip = !isZoneNumLess ? _currentBackParts.Last.Value : _currentBackParts.First.Value;
            foreach (var b in _backParts) {
                b.gameObject.SetActive(b == partToSkip);

                if (!b.gameObject.activeSelf) {
                    backPartsToSwitch.Add(b);
                }
            }

            var newGroundMover = backPartsToSwitch[Random.Range(0, backPartsToSwitch.Count)];
            newGroundMover.gameObject.SetActive(true);

            var offset = !isZoneNumLess ? 3 : -3;

            // Integer division maps the zone to a back slot: moving on to zone 5 gives (5 + 3) / 4
            // = 2, so slot x is 80; moving back to zone -1 gives (-1 - 3) / 4 = -1.
            var newPartNum = (zoneNum + offset) / 4;
            newGroundMover.SetPartNum(newPartNum);

            _currentBackParts.Clear();

            if (isZoneNumLess) {
                _currentBackParts.AddFirst(newGroundMover);
                _currentBackParts.AddLast(partToSkip);    
            }
            else {
                _currentBackParts.AddFirst(partToSkip);
                _currentBackParts.AddLast(newGroundMover);
            }

            offset = !isZoneNumLess ? 4 : -4;

            // The covered range moves by one back-part span, 4 zones per call.
            _minBackZoneCovered += offset;
            _maxBackZoneCovered += offset;
        }

        private void SetMainPart(int zoneNum) {
            if (zoneNum >= _minMainZoneCovered && zoneNum <= _maxMainZoneCovered) {
                return;
            }

            var isZoneNumLess = zoneNum < _minMainZoneCovered;

            var mainPartsToSwitch = new List<BattleGroundMover>();
            // With two main parts the only candidate is the other part, so it leapfrogs the kept
            // one.
            var partToSkip = !isZoneNumLess ? _currentMainParts.Last.Value : _currentMainParts.First.Value;
            foreach (var b in _mainParts) {
                b.gameObject.SetActive(b == partToSkip);

                if (!b.gameObject.activeSelf) {
                    mainPartsToSwitch.Add(b);
                }
            }

            var newGroundMover = mainPartsToSwitch[Random.Range(0, mainPartsToSwitch.Count)];
            newGroundMover.gameObject.SetActive(true);

            var offset = !isZoneNumLess ? 1 : -1;

            // With no shift, zone 3 from range 0 to 2 gives (3 + 1) / 2 × 40 = 80, right after the
            // kept part at 40; zone -1 gives -40.
            var newXPosition = (zoneNum + offset) / 2f * _partLength + GetBgShift();
            // Main parts are not moved in UpdatePartsPositions, so this position holds until the
            // next switch.
            newGroundMover.transform.localPosition = new Vector3(newXPosition, 0, 0);

            _currentMainParts.Clear();

            if (isZoneNumLess) {
                _currentMainParts.AddFirst(newGroundMover);
                _currentMainParts.AddLast(partToSkip);    
            }
            else {
                _currentMainParts.AddFirst(partToSkip);
                _currentMainParts.AddLast(newGroundMover);
            }

            offset = !isZoneNumLess ? 2 : -2;

            // The covered range moves by 2 zones per call; for example, 0 to 2 becomes 2 to 4.
            _minMainZoneCovered += offset;
            _maxMainZoneCovered += offset;
        }

        /// <summary>
        /// LateUpdate runs after every Update of the frame, so camera movement made in Update is
        /// already included.
        /// </summary>
        public void LateUpdate() {
            UpdatePartsPositions();
        }

        private void UpdatePartsPositions() {
            if (!_inited) {
                return;
            }

            // Measured from the camera position saved in the last Init.
            var camDiff = Camera.main.transform.position - _startCamPos;

            foreach (var b in _backParts) {
                // Back part x = slot × 40 + camera x offset × 0.5; slot 2 with the camera 10 to
                // the right gives 85.
                b.transform.localPosition = new Vector3(b.PartNum * _partLength + camDiff.x * b.MoveFactor,
                    0, 0);
            }

            // The sky moves with the camera fully, so it looks fixed; the Sky object is optional.
            if (_sky != null) {
                _sky.transform.localPosition = new Vector3(camDiff.x, 0, 0);
            }
        }

        private float GetBgShift() {
            // -20 is half a part length.
            return _shiftBattleground ? -20f : 0;
        }
    }
}
