/*
 * Plays the feedback for gaining or spending a resource at a game object and shows rising text
 * labels. Start finds an anchor point with GetEffectPosition, spawns a world explosion only when
 * no GUI parent is given, then asks Game.Instance for a collect or spend particle effect sized
 * from the amount. The flying-text helpers create an anchored FlyingText through
 * Main.Instance.GuiFactory and differ only in the offset they pass.
 */
using Sh;
using Sh.Rooms;
using Sh.Settings;
using Sh.UI.Helpers;
using Sh.Units;
using Sh.UnityUI;
using Sh.UnityUI.LocationObjectsElements;
using UnityEngine;

namespace Sh.UI
{
	public static class CollectedResourcesFlight
	{
		public static void AddExplosion(Vector3 center)
		{
            // Loads the effect prefab from Resources on each call and places the new instance at
            // the given point with no rotation.
            var res = GameObject.Instantiate<GameObject>(UnityEngine.Resources.Load<GameObject>("Prefabs/Effects/ResourceCollect"));
			res.transform.position = center;
			res.transform.rotation = Quaternion.identity;
			res.transform.localRotation = Quaternion.identity;
		}

		public static Vector3 GetEffectPosition(GameObject endObject)
		{
			var roomComponent = endObject.GetComponent<RoomBase>();
			var unitComponent = endObject.GetComponent<Unit>();
			var obstacleComponent = endObject.GetComponent<ObstacleBase>();
			Vector3 position;
			// Checks go from room to unit to obstacle, so an object with several of these
			// components takes the first match; with none, its transform position is used.
			if (roomComponent != null)
			{
				position = roomComponent.GetCenter();
			}
			else if (unitComponent != null)
			{
				position = unitComponent.GetHeadPos();
			}
			else if (obstacleComponent != null)
			{
				position = obstacleComponent.GetCenter();
			}
			else
			{
                position = endObject.transform.position;
			}
			return position;
		}

		/// <summary>
		///     Эффект подсчета ресурсов
		/// </summary>
		public static void Start(GameObject endObject, ResourceType? resource, int count, GameObject parentGui = null)
		{
			var position = GetEffectPosition(endObject);

			if (parentGui == null)
			{
				AddExplosion(position);
			}

			if (count > 0)
			{
			    // Without a GUI parent the world point is converted to screen space for the main
			    // camera; with one, the world point is passed unchanged.
			    var currencyIconPos = parentGui != null ? position : Camera.main.WorldToScreenPoint(position);
				if (resource.HasValue && (resource == ResourceType.DIAMOND || resource == ResourceType.TOURNEY_TICKET))
				{
					Game.Instance.TryToPlayResourceCollectEffect(resource, currencyIconPos, Mathf.Min(count, 20), parentGui);
				}
				else
				{
					// Other resources, a null one included, get one particle per 100 units clamped
					// to 3..20: 550 gives 5, 50 gives 3, 5000 gives 20.
					Game.Instance.TryToPlayResourceCollectEffect(resource, currencyIconPos, Mathf.Max(3, Mathf.Min(count / 100, 20)), parentGui);
				}
			}
			else
			{
				// A count of zero also lands here and shows the spend effect with 3 particles;
				// -550 gives 5.
				Game.Instance.TryToPlayResourceSpendEffect(resource, endObject, Mathf.Max(3, Mathf.Min(-count / 100, 20)), parentGui);
			}
		}

		/// <summary>
		/// Анимация меняющегося значения
		/// </summary>
		private static void ShowFlyingText(Transform anchor, Vector3? adjust, Vector2? size, string text, Color color, bool needRemoveAnchor = false)
		{
			AnchoredUiObjectWithComponent<FlyingText> textObjHolder = Main.Instance.GuiFactory.CreateAnchoredUiObject<FlyingText>();
			textObjHolder.GetComponent().SetText(text, color, needRemoveAnchor);
			textObjHolder.GetAnchoredUiObject().Init(anchor, adjust, size);
			textObjHolder.GetAnchoredUiObject().IsDynamicSize = true;
		}

		public static void ShowFlyingTextOnRoom(GameObject room, Vector3 size, string text, Color color, bool needRemoveAnchor = false)
		{
			// Adjust is half the size plus one step toward the camera on z: a size of (4, 2, 0)
			// gives (2, 1, -1).
			ShowFlyingText(room.transform, size / 2 + new Vector3(0, 0, -1), size, text, color, needRemoveAnchor);
		}

		public static void ShowFlyingTextOnTransform(Transform transform, string text, Color color)
		{
            // The z offset cancels the transform's own z and adds -1, so a transform at z 5 gets
            // an adjust z of -6.
            var offset = new Vector3(0, 0, -1 - transform.position.z);
            if (transform.gameObject.GetComponent<ObstacleBase>() != null)
            {
                //для препятствий - особый случай, поскольку сортировка препятствий происходит по центру под-спрайтов
                // и нужно обязательно создавать ноду в нормальной высоте
			    var fakeHolder = new GameObject("fakeObstacleTransformHolder");
                fakeHolder.transform.position = transform.position;
                fakeHolder.transform.localPosition = transform.localPosition;
                fakeHolder.transform.rotation = transform.rotation;
                fakeHolder.transform.localRotation = transform.localRotation;
                fakeHolder.transform.localScale = transform.localScale;
                ShowFlyingText(fakeHolder.transform, offset, null, text, color, false);
            }
            else
			    ShowFlyingText(transform, offset, null, text, color, false);
		}
	}
}
