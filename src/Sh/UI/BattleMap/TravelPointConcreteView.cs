/*
 * Base class for the concrete views of travel map points, with a factory that picks the prefab by
 * point type. PVE and BOSS points share the PvE prefab and are the only ones told about an
 * invasion. PVP and FESTIVAL points get their own prefabs, and any other type throws. Each
 * subclass's Init calls the protected Init to parent itself under the base view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sh.UnityUI;
using Sh.Settings;
using Sh.UnityUI.Screens.BattleMap;
using Sh.UnityUI.Screens;

namespace Sh.UI.BattleMap
{
	public abstract class TravelPointConcreteView : MonoBehaviour, IMapPointConcreteView
	{
#pragma warning disable 0649
		[SerializeField]
		protected Image _icon;
#pragma warning restore 0649

		public Image Icon
		{
			get
			{
				return _icon;
			}
		}

		/// <summary>
		/// Zero unless a subclass sets an offset for its icon.
		/// </summary>
		public virtual Vector2 IconOffset
		{
			get
			{
				return Vector2.zero;
			}
		}

		public bool IsActive()
		{
			return gameObject.activeInHierarchy;
		}

		public static TravelPointConcreteView Create(TravelPointView baseView, BattleMapScreen baseScreen, TravelPoint travelPoint, int zoneId, 
		                                             bool underInvasion)
		{
			switch(travelPoint.PointType)
			{
				case TravelPoint.Types.Type.PVE:
				case TravelPoint.Types.Type.BOSS:
				{
					var newPointView = UnityEngine.Object.Instantiate(baseView.PvePrefab);
					newPointView.Init(baseView, baseScreen, travelPoint, zoneId, underInvasion);
					return newPointView;
				}

				case TravelPoint.Types.Type.PVP:
				{
					var newPointView = UnityEngine.Object.Instantiate(baseView.PvpPrefab);
					newPointView.Init(baseView, baseScreen, travelPoint, zoneId);
					return newPointView;
				}

				case TravelPoint.Types.Type.FESTIVAL:
				{
					var newPointView = UnityEngine.Object.Instantiate(baseView.FestivalViewPrefab);
					newPointView.Init(baseView, baseScreen, travelPoint, zoneId);
					return newPointView;
				}
			}

			throw new Exception("unknown point type");
		}

		/// <summary>
		/// Parents without keeping world position and copies the base view's name, so the concrete
		/// view sits under the same name as its base.
		/// </summary>
		protected void Init(TravelPointView baseView)
		{
			gameObject.transform.SetParent(baseView.transform, false);
			gameObject.name = baseView.name;
		}

		public abstract ICollection<TravelPoint.Types.Way> WaysList { get; }
		public abstract bool IsComplete();
		public abstract void HandleClick();
		public abstract RectTransform TitleTransform { get; }
	}
}
