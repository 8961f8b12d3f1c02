/*
 * Shows one modifier badge above a room for a unit stat, a resource or a time reduction. The first
 * Init call creates a UnitStatRoomModifier through the GUI factory and anchors it to this
 * transform; later calls re-initialise that same badge with a new icon and delta.
 */
using System;
using Sh.Settings;
using UnityEngine;

namespace Sh.UnityUI.LocationObjectsElements
{
	public class RoomStatModifierIcon : MonoBehaviour
	{
		private UnitStatRoomModifier _modifier;

		public void InitFromStat(UnitStat stat, Int32 delta, Boolean signNeeded)
		{
			if (_modifier != null)
			{
				_modifier.Init(Main.Instance.SpriteStorages.UnitStatIcons.GetSpriteByStat(stat), delta, signNeeded, false);
			}
			else
			{
				AnchoredUiObjectWithComponent<UnitStatRoomModifier> holder = Main.Instance.GuiFactory.CreateAnchoredUiObject<UnitStatRoomModifier>();
				_modifier = holder.GetComponent();
				_modifier.Init(Main.Instance.SpriteStorages.UnitStatIcons.GetSpriteByStat(stat), delta, signNeeded, false);
				// Offset (-1.1, 2.2, -0.01) places the badge left of and above this transform; all
				// three Init paths use it.
				holder.GetAnchoredUiObject().Init(transform, new Vector3(-1.1f, 2.2f, -0.01f));
			}
		}
		
		public void InitForResources(ResourceType resource, Int32 delta, Boolean signNeeded)
		{
			if (_modifier != null)
			{
				_modifier.Init(Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(resource), delta, signNeeded, true);
			}
			else
			{
				AnchoredUiObjectWithComponent<UnitStatRoomModifier> holder = Main.Instance.GuiFactory.CreateAnchoredUiObject<UnitStatRoomModifier>();
				_modifier = holder.GetComponent();
				_modifier.Init(Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(resource), delta, signNeeded, true);
				holder.GetAnchoredUiObject().Init(transform, new Vector3(-1.1f, 2.2f, -0.01f));
			}
		}

		public void Destroy()
		{
			// An Init call must come first, since _modifier is read directly here.
			Destroy(_modifier.gameObject);
		}

		public void InitFromTimeReduce(Single delta, Boolean signNeeded)
		{
			if (_modifier != null)
			{
				_modifier.InitForTimeReduction(delta, signNeeded, true);
			}
			else
			{
				AnchoredUiObjectWithComponent<UnitStatRoomModifier> holder = Main.Instance.GuiFactory.CreateAnchoredUiObject<UnitStatRoomModifier>();
				_modifier = holder.GetComponent();
				_modifier.InitForTimeReduction(delta, signNeeded, true);
				holder.GetAnchoredUiObject().Init(transform, new Vector3(-1.1f, 2.2f, -0.01f));
			}
		}
	}
}
