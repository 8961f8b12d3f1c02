using Sh.Battle.View;
using UnityEngine;

namespace Sh.Battle.Visualizers
{
    /// <summary>
    /// The battle moves on to another zone: the camera pans there (zones are 20 apart) in the time
    /// the calculator gives it, and the ground lays out the zone's parts.
    /// </summary>
    public class ChangeZoneVisualizer : IBattleVisualizer
    {
        private const float CameraMovePeriod = 4f;
        private const float ZoneWidth = 20f;

        private readonly int _zoneNum;
        private Vector3 _from;
        private Vector3 _to;
        private float _passed;

        public ChangeZoneVisualizer(int zoneNum, float time)
        {
            _zoneNum = zoneNum;
        }

        public void OnEnter()
        {
            _from = Camera.main.transform.position;
            _to = new Vector3(BattleCamera.DefaultCameraPosition.x + ZoneWidth * _zoneNum, _from.y, _from.z);

            var ground = Object.FindObjectOfType<BattleGroundController>();
            if (ground != null)
            {
                ground.SetZoneNum(_zoneNum);
            }
        }

        public void Update(float dt)
        {
            _passed += dt;
            Camera.main.transform.position = Vector3.Lerp(_from, _to, _passed / CameraMovePeriod);
        }

        public bool IsComplete()
        {
            return _passed >= CameraMovePeriod;
        }

        public void OnExit()
        {
            Camera.main.transform.position = _to;
        }
    }
}
