using Sh.ServerInteraction;
using Sh.Settings;
using UnityEngine;

namespace Sh
{
    /// <summary>
    /// An obstacle on the location: its server id and article. It takes one cell, its position is
    /// the cell's lower-left corner.
    /// </summary>
    public class ObstacleBase : MonoBehaviour
    {
        public int Id { get; private set; }
        public Obstacle Obstacle { get; private set; }

        public void Init(int id, Obstacle obstacle)
        {
            Id = id;
            Obstacle = obstacle;
        }

        public Vector3 GetCenter()
        {
            Vector3 position = transform.position;
            return new Vector3(position.x + DataHelper.COORD_SCALE_X / 2f, position.y + DataHelper.COORD_SCALE_Y / 2f, 0f);
        }

        public bool ContainsPoint(Vector3 point)
        {
            Vector3 position = transform.position;
            return point.x >= position.x && point.x <= position.x + DataHelper.COORD_SCALE_X &&
                   point.y >= position.y && point.y <= position.y + DataHelper.COORD_SCALE_Y;
        }
    }
}
