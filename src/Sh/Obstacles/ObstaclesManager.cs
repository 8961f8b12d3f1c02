/*
 * Builds a scene object for each server obstacle entry whose article is known, keeps those objects
 * in one list, and finds them by id or by a point on the screen. Remove both takes an object off
 * the list and destroys it; the countdown component and the room-completion handler both remove
 * obstacles through it. Until InitConstructionEvent subscribes, finished rooms clear nothing.
 */
using System.Collections.Generic;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;
using UnityEngine;
using Resources = UnityEngine.Resources;

namespace Sh
{
    /// <summary>
    /// The obstacles of the location, made from the server's entries. A room finished over an
    /// obstacle's cell clears it.
    /// </summary>
    public class ObstaclesManager
    {
        /// <summary>
        /// Unity objects that have been destroyed compare equal to null, which is why every lookup
        /// below checks for null.
        /// </summary>
        private readonly List<GameObject> _obstacles = new List<GameObject>();

        public void InitConstructionEvent()
        {
            Game.Instance.Location.Rooms.OnRoomConstructionComplete += OnRoomConstructionComplete;
        }

        public void SetObstacleEntries(IList<ObstacleEntry> entries)
        {
            foreach (ObstacleEntry entry in entries)
            {
                Obstacle article = DataHelper.Obstacles.GetObstacleArticle(entry.ArticleId);
                // An entry whose article id is unknown is skipped, so no object is built for it.
                if (article == null)
                    continue;

                var obstacleObject = new GameObject("Obstacle_" + entry.Id);
                // Server grid coordinates are multiplied by the scale constants; for example, X =
                // 3 with a scale of 2 gives x = 6.
                obstacleObject.transform.position = new Vector3(entry.X * DataHelper.COORD_SCALE_X, entry.Y * DataHelper.COORD_SCALE_Y, 0);
                var graphics = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Obstacles/obstacle_" + entry.ArticleId));
                // Passing false keeps the prefab's local placement under the positioned root, so
                // the graphics follow the root's position.
                graphics.transform.SetParent(obstacleObject.transform, false);
                obstacleObject.AddComponent<ObstacleBase>().Init(entry.Id, article);
                // Only entries with a removal start time get the countdown component.
                if (entry.HasRemoveStartTime)
                    obstacleObject.AddComponent<RemoveStateHolder>().Init(entry.RemoveStartTime, article.RemoveTime);
                _obstacles.Add(obstacleObject);
            }
        }

        public GameObject GetById(int id)
        {
            return _obstacles.Find(item => item != null && item.GetComponent<ObstacleBase>().Id == id);
        }

        public GameObject GetInScreenPosition(Vector2 screenPosition)
        {
            Vector3 position = Game.Instance.ScreenToRoomCoordinate(screenPosition);
            // The screen point is first converted to room coordinates; when obstacles overlap, the
            // first one in the list wins.
            return _obstacles.Find(item => item != null && item.GetComponent<ObstacleBase>().ContainsPoint(position));
        }

        public void Remove(GameObject obstacle)
        {
            _obstacles.Remove(obstacle);
            Object.Destroy(obstacle);
        }

        private void OnRoomConstructionComplete(RoomBase room)
        {
            // A snapshot is iterated because Remove changes the list, and changing the list while
            // iterating it directly would throw.
            foreach (GameObject obstacle in _obstacles.ToArray())
            {
                // Only the obstacle's centre is tested, so an obstacle the room merely overlaps
                // stays.
                if (obstacle != null && room.ContainsPoint(obstacle.GetComponent<ObstacleBase>().GetCenter()))
                    Remove(obstacle);
            }
        }
    }
}
